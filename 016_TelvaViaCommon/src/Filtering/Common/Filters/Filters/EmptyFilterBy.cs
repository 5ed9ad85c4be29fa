using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Common.Filtering.Common.Filters.Filters
{
    /// <summary>"No filter": the first choice of a filter list; it reads no value.</summary>
    public class EmptyFilterBy<TElement, TBy> : IFilterBy<TElement, TBy, object>
    {
        public string Guid => "";
        public string Name => "";
        public IValueProvider<TElement, object> ValueProvider { get; set; }
    }
}
