using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// Measures one item and yields the dimensions it creates.
    /// </summary>
    public interface IElementMeasurer<T>
    {
        IEnumerable<Dimension> Measure(T item);
    }
}
