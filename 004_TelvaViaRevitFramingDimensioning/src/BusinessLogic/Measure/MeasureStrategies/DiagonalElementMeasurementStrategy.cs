using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// The measuring of elements that run diagonally in a view (neither along its right nor its up
    /// direction), such as truss webs and braces. A host tool can keep elements out with
    /// AllowDiagonalElementsFilter.
    /// </summary>
    public class DiagonalElementMeasurementStrategy
    {
        /// <summary>Which elements may be measured as diagonal ones; all when not set.</summary>
        public static Func<Element, bool> AllowDiagonalElementsFilter { get; set; }
    }
}
