using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils.SelectionFilter
{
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
