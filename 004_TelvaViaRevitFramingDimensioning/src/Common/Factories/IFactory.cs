namespace TelvaVia.Revit.FramingDimensioning.Common.Factories
{
    /// <summary>
    /// Creates a TResult from a TArg.
    /// </summary>
    public interface IFactory<TResult, TArg>
    {
        TResult Create(TArg arg);
    }
}
