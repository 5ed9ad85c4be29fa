using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets the user pick elements of one category.
    /// </summary>
    public class ElementCategoryFilter : ISelectionFilter
    {
        private readonly ElementId _categoryId;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            _categoryId = new ElementId(category);
        }

        public bool AllowElement(Element elem) => elem?.Category != null && elem.Category.Id == _categoryId;

        public bool AllowReference(Reference reference, XYZ position) => false;
    }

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

    /// <summary>
    /// Lets the user pick model elements: not views, types or annotation.
    /// </summary>
    public class ElementFiler : ISelectionFilter
    {
        public bool AllowElement(Element elem) =>
            elem != null && !(elem is ElementType) && !(elem is View) && elem.Category != null &&
            elem.Category.CategoryType == CategoryType.Model;

        public bool AllowReference(Reference reference, XYZ position) => false;
    }
}
