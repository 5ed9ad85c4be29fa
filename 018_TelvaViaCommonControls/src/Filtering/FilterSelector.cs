using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;

namespace TelvaVia.CommonControls.Filtering
{
    /// <summary>
    /// Picks one saved filter's "filter by" out of the filters available now; the choice is written
    /// back to the saved filter.
    /// </summary>
    public class FilterSelector
    {
        private readonly FilterInstancePersistance _saved;

        public FilterSelector(FilterInstancePersistance saved)
        {
            _saved = saved;
        }

        public List<IFilterBy<Element, Parameter, object>> AvailableFilters { get; private set; } = new List<IFilterBy<Element, Parameter, object>>();

        public IFilterBy<Element, Parameter, object> SelectedFilter
        {
            get { return AvailableFilters.FirstOrDefault(x => x.Guid == _saved.FilterByGuid); }
            set { _saved.FilterByGuid = value?.Guid ?? ""; }
        }

        public string Value
        {
            get { return _saved.Value; }
            set { _saved.Value = value; }
        }

        public void Init(List<IFilterBy<Element, Parameter, object>> availableFilters)
        {
            AvailableFilters = availableFilters ?? new List<IFilterBy<Element, Parameter, object>>();
        }
    }
}
