using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies
{
    /// <summary>
    /// Measures elements that run diagonally in a view (neither along its right nor its up
    /// direction), such as truss webs and braces. A host tool can keep elements out with
    /// AllowDiagonalElementsFilter.
    /// </summary>
    public class DiagonalElementMeasurementStrategy
    {
        /// <summary>Which elements may be measured as diagonal ones; all when not set.</summary>
        public static Func<Element, bool> AllowDiagonalElementsFilter { get; set; }

        /// <summary>True for an element on a line that is diagonal in the view and that the filter lets through.</summary>
        public bool IsApplicable(Element element, View view)
        {
            if (!(element?.Location is LocationCurve lc) || !(lc.Curve is Line line))
            {
                return false;
            }
            double right = Math.Abs(line.Direction.DotProduct(view.RightDirection));
            double up = Math.Abs(line.Direction.DotProduct(view.UpDirection));
            bool diagonal = right > 1e-6 && up > 1e-6 && Math.Abs(right - 1) > 1e-6 && Math.Abs(up - 1) > 1e-6;
            return diagonal && (AllowDiagonalElementsFilter == null || AllowDiagonalElementsFilter(element));
        }
    }
}
