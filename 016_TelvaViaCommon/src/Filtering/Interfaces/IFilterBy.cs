using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Common.Filtering.Interfaces
{
    /// <summary>
    /// Something elements can be filtered by (a parameter, the family name, ...): its unique Guid,
    /// its shown name, and the value it reads from an element.
    /// </summary>
    public interface IFilterBy<TElement, TBy, TValue>
    {
        string Guid { get; }
        string Name { get; }
        IValueProvider<TElement, TValue> ValueProvider { get; set; }
    }
}
