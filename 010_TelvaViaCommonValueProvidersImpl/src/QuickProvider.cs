using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Common.ValueProviders.Implementations
{
    /// <summary>
    /// Gives the value it was made with.
    /// </summary>
    public class QuickProvider<T> : IValueProvider<T>
    {
        private readonly T _value;

        public QuickProvider(T value)
        {
            _value = value;
        }

        public T Provide()
        {
            return _value;
        }
    }
}
