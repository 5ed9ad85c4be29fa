// Stand-in for the Revit API (Autodesk.Revit.DB): FilteredElementCollector and element filters over the in-memory model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract partial class ElementFilter
    {
        public bool Inverted { get; protected set; }
        public abstract bool PassesFilter(Element element);
        public bool PassesFilter(Document document, ElementId id) => PassesFilter(document.GetElement(id));
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId category;
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId category, bool inverted = false) { this.category = category; Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e?.Category?.Id == category) != Inverted;
    }

    public partial class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<ElementId> categories;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted)
        { this.categories = new HashSet<ElementId>(categories.Select(c => new ElementId(c))); Inverted = inverted; }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted = false)
        { categories = new HashSet<ElementId>(categoryIds); Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e?.Category != null && categories.Contains(e.Category.Id)) != Inverted;
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> items;
        public FilteredElementCollector(Document document) { items = document.Elements; }
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            items = document.Elements.Where(e => !(e is ElementType) && (view == null || view.Shows(e)));
        }
        public FilteredElementCollector(Document document, ICollection<ElementId> ids) { items = ids.Select(document.GetElement).Where(e => e != null).ToList(); }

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
        public ElementId FirstElementId() => items.FirstOrDefault()?.Id;
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
