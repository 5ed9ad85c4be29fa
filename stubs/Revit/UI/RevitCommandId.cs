// Stand-in for the Revit API (Autodesk.Revit.UI.RevitCommandId and PostableCommand): Revit's own commands
// that an add-in may post.
namespace Autodesk.Revit.UI
{
    public class RevitCommandId
    {
        private RevitCommandId(PostableCommand command) { PostableCommand = command; Id = (int)command; }
        public int Id { get; }
        /// <summary>Stand-in: the postable command this id names.</summary>
        public PostableCommand PostableCommand { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand command) => new RevitCommandId(command);
    }
}
