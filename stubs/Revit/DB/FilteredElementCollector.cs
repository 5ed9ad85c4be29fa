// Stand-in for the Revit API (Autodesk.Revit.DB.FilteredElementCollector).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> items;
        /// <summary>
        /// Unlike Revit, which throws when a collector with no filter is iterated or extracted,
        /// this stub allows it and yields every element.
        /// </summary>
        public FilteredElementCollector(Document document) { items = document.Elements; }
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            items = document.Elements.Where(e => !(e is ElementType) && (view == null || view.Shows(e)));
        }

        private FilteredElementCollector Where(Func<Element, bool> f) { items = items.Where(f).ToList(); return this; }
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => OfCategoryId(new ElementId(category));
        public FilteredElementCollector OfCategoryId(ElementId id) => Where(e => e.Category?.Id == id);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);
        public FilteredElementCollector UnionWith(FilteredElementCollector other) { items = items.Union(other.items).ToList(); return this; }
        public IList<Element> ToElements() => items.ToList();
        public ICollection<ElementId> ToElementIds() => items.Select(e => e.Id).ToList();
        /// <summary>
        /// Gives null when nothing is left, where Revit gives InvalidElementId.
        /// </summary>
        public ElementId FirstElementId() => items.FirstOrDefault()?.Id;
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
