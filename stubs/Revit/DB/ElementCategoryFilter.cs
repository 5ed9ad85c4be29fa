// Stand-in for the Revit API (Autodesk.Revit.DB.ElementCategoryFilter).
namespace Autodesk.Revit.DB
{
    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId category;
        public override bool PassesFilter(Element e) => (e?.Category?.Id == category) != Inverted;
    }
}
