namespace TelvaVia.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Gives a value of type T, asked for without an input.
    /// </summary>
    public interface IValueProvider<T>
    {
        T Provide();
    }
}
