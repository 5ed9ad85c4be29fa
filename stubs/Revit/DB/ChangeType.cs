// Stand-in for the Revit API (Autodesk.Revit.DB.ChangeType): the kind of change an updater trigger fires on.
namespace Autodesk.Revit.DB
{
    public class ChangeType
    {
        private readonly string kind;
        private ChangeType(string kind) { this.kind = kind; }
        internal static readonly ChangeType Addition = new ChangeType("Addition");
        /// <summary>Stand-in: additions are the only change kind the stand-in triggers on.</summary>
        internal bool IsAddition => this == Addition;
        public override string ToString() => kind;
    }
}
