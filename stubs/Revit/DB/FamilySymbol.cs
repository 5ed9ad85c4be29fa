// Stand-in for the Revit API (Autodesk.Revit.DB.FamilySymbol).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Symbols start active here, whereas Revit can report unplaced symbols as inactive.
    /// </summary>
    public class FamilySymbol : ElementType
    {
        public FamilySymbol() { }
        public FamilySymbol(Document document) : base(document) { }
        public Family Family { get; set; }
        public override string FamilyName { get => Family?.Name ?? base.FamilyName; }
        public bool IsActive { get; private set; } = true;
        public void Activate() { Document?.CheckModifiable(Id); IsActive = true; }
    }
}
