// Stand-in for the Revit API (Autodesk.Revit.DB.ElementFilter).
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public bool Inverted { get; protected set; }
        public abstract bool PassesFilter(Element element);
    }
}
