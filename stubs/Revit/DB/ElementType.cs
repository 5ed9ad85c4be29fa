// Stand-in for the Revit API (Autodesk.Revit.DB.ElementType).
namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public ElementType() { }
        public ElementType(Document document) : base(document) { }
        public virtual string FamilyName { get; } = "";
    }
}
