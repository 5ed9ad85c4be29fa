// Stand-in for the Revit API (Autodesk.Revit.DB.ElementCategoryFilter).
namespace Autodesk.Revit.DB
{
    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId category;
        public ElementCategoryFilter(ElementId category, bool inverted = false) { this.category = category; Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e?.Category?.Id == category) != Inverted;
    }
}
