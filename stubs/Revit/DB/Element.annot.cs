// Stand-in for the Revit API (Autodesk.Revit.DB.Element.IsHidden): an element is hidden in a view that hides it.
namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        public bool IsHidden(View view) => view != null && view.HiddenIds.Contains(Id);
    }
}
