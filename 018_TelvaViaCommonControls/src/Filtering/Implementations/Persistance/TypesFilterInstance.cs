using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;

namespace TelvaVia.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The saved filters joined to the filters available now: an element is allowed when every saved
    /// filter that names an available filter reads the value it asks for. Empty filters, and filters
    /// whose Guid is not available, do not hold elements back.
    /// </summary>
    public class TypesFilterInstance
    {
        private readonly TypesFilterPersistance _filters;
        private readonly List<IFilterBy<Element, Parameter, object>> _available;

        public TypesFilterInstance(TypesFilterPersistance filters, List<IFilterBy<Element, Parameter, object>> available)
        {
            _filters = filters;
            _available = available ?? new List<IFilterBy<Element, Parameter, object>>();
        }

        public bool AllowElement(Element element)
        {
            if (_filters == null)
            {
                return true;
            }
            foreach (var saved in _filters.Filters.Where(x => !string.IsNullOrEmpty(x.FilterByGuid)))
            {
                var filterBy = _available.FirstOrDefault(x => x.Guid == saved.FilterByGuid);
                if (filterBy?.ValueProvider == null)
                {
                    continue;
                }
                var value = filterBy.ValueProvider.Provide(element)?.ToString() ?? "";
                if (value != (saved.Value ?? ""))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
