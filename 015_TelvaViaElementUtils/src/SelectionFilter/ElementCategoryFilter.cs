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
}
