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

    public partial class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        public ElementClassFilter(Type type, bool inverted = false) { this.type = type; Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e != null && type.IsInstanceOfType(e)) != Inverted;
    }

    public partial class ElementIsElementTypeFilter : ElementFilter
    {
        public ElementIsElementTypeFilter(bool inverted = false) { Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e is ElementType) != Inverted;
    }

    public partial class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(ElementFilter a, ElementFilter b) { filters = new List<ElementFilter> { a, b }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        public override bool PassesFilter(Element e) => filters.Any(f => f.PassesFilter(e));
    }

    public partial class LogicalAndFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalAndFilter(ElementFilter a, ElementFilter b) { filters = new List<ElementFilter> { a, b }; }
        public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        public override bool PassesFilter(Element e) => filters.All(f => f.PassesFilter(e));
    }

    public partial class ElementIdSetFilter : ElementFilter
    {
        private readonly HashSet<ElementId> ids;
        public ElementIdSetFilter(ICollection<ElementId> ids) { this.ids = new HashSet<ElementId>(ids); }
        public override bool PassesFilter(Element e) => e != null && ids.Contains(e.Id);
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
        public IList<Element> ToElements() => items.ToList();
        public ICollection<ElementId> ToElementIds() => items.Select(e => e.Id).ToList();
        public ElementId FirstElementId() => items.FirstOrDefault()?.Id;
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
