using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class CategoryUtils
    {
        /// <summary>
        /// The categories of the model's elements (only those of the selected ids, when given) that
        /// are allowed and whose elements pass the test, by name.
        /// </summary>
        public static Dictionary<string, Category> ChooseCategory(Document document, ICollection<ElementId> selectedIds, ICollection<BuiltInCategory> excluded, HashSet<int> allowedCategoryIds, Func<Element, bool> isElementValid)
        {
            IEnumerable<Element> elements = selectedIds != null ? selectedIds.Select(document.GetElement) : new FilteredElementCollector(document).WhereElementIsNotElementType();
            var result = new Dictionary<string, Category>();
            foreach (Element e in elements.Where(e => e != null && e.Category != null && !(e is ElementType)))
            {
                int id = e.Category.Id.IntegerValue;
                if ((allowedCategoryIds == null || allowedCategoryIds.Contains(id)) && (excluded == null || !excluded.Contains((BuiltInCategory)id)) && (isElementValid == null || isElementValid(e)))
                {
                    result[e.Category.Name] = e.Category;
                }
            }
            return result;
        }
    }
}
