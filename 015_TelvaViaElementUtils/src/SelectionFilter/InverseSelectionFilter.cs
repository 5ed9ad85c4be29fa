using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets through the elements the filter refuses.
    /// </summary>
    public class InverseSelectionFilter : ISelectionFilter
    {
        private readonly ISelectionFilter _filter;

        public InverseSelectionFilter(ISelectionFilter filter)
        {
            _filter = filter;
        }

        public bool AllowElement(Element elem) => !_filter.AllowElement(elem);

        public bool AllowReference(Reference reference, XYZ position) => !_filter.AllowReference(reference, position);
    }
}
