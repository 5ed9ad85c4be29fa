// Stand-in for the Revit API (Autodesk.Revit.DB.ElementMulticategoryFilter).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<ElementId> categories;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        /// <summary>
        /// Empty category lists pass here; Revit throws.
        /// </summary>
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted)
        { this.categories = new HashSet<ElementId>(categories.Select(c => new ElementId(c))); Inverted = inverted; }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted = false)
        { categories = new HashSet<ElementId>(categoryIds); Inverted = inverted; }
        public override bool PassesFilter(Element e) => (e?.Category != null && categories.Contains(e.Category.Id)) != Inverted;
    }
}
