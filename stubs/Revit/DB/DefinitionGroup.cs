// Stand-in for the Revit API (Autodesk.Revit.DB.DefinitionGroup).
namespace Autodesk.Revit.DB
{
    public class DefinitionGroup
    {
        public DefinitionGroup(string name) { Name = name; }
        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }
}
