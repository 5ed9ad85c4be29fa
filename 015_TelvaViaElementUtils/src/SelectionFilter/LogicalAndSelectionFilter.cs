using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets through what both filters let through.
    /// </summary>
    public class LogicalAndSelectionFilter : ISelectionFilter
    {
        private readonly ISelectionFilter _first;
        private readonly ISelectionFilter _second;

        public LogicalAndSelectionFilter(ISelectionFilter first, ISelectionFilter second)
        {
            _first = first;
            _second = second;
        }

        public bool AllowElement(Element elem) => _first.AllowElement(elem) && _second.AllowElement(elem);

        public bool AllowReference(Reference reference, XYZ position) =>
            _first.AllowReference(reference, position) && _second.AllowReference(reference, position);
    }
}
