/*
 * Checks up to six dimension rows: top, bottom and the two lists of each side pair. For each row,
 * ReplaceOnSide gathers the smart dimensions that have measurement settings and removes any total
 * width or total height row that spans the same as one of them. Removal changes the caller's lists
 * and deletes the dimension from the view's document, so this must run inside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;

namespace TelvaVia.Revit.SmartAssemblies.SmartDimensions
{
    /// <summary>
    /// Where a smart dimension on a side of the view already measures the whole span an assembly's
    /// total row measures, the total row is taken out (of its list and of the document).
    /// </summary>
    public class ReplaceSmartAssembliesTotalDimensionsWithSmartDimensions
    {
        /// <summary>
        /// Used both for the parallel and in-plane checks and for comparing lengths in Revit's
        /// internal units.
        /// </summary>
        private const double Tolerance = 1e-6;
        private readonly IValueProvider<Element, MeasurementSettingsFromDimensionConfig> _settingsProvider;
        private readonly XYZ _viewDirection;

        public ReplaceSmartAssembliesTotalDimensionsWithSmartDimensions(
            IValueProvider<Element, MeasurementSettingsFromDimensionConfig> settingsProvider, XYZ viewDirection)
        {
            _settingsProvider = settingsProvider;
            _viewDirection = viewDirection;
        }

        public void ReplaceSmartAssembliesTotalDimensionsWithSmartDetailsTotalIfAvailble(View view,
            List<DimensionInfo> top, List<DimensionInfo> bottom, DimensionsPair left, DimensionsPair right,
            Line topLine, Line bottomLine, Line leftLine, Line rightLine)
        {
            // A missing left or right pair gives null lists, which the null check skips.
            foreach (List<DimensionInfo> side in new[] { top, bottom, left?.TopOrLeftDimensions, left?.BottomOrRightDimensions,
                         right?.TopOrLeftDimensions, right?.BottomOrRightDimensions })
            {
                if (side != null) ReplaceOnSide(view, side);
            }
        }

        private void ReplaceOnSide(View view, List<DimensionInfo> side)
        {
            List<Dimension> smartDimensions = side
                .Where(x => x.IsSmartDimensionsDimension && x.Dimension != null && _settingsProvider.Provide(x.Dimension) != null)
                .Select(x => x.Dimension).ToList();
            // ToList takes a copy, so removing totals from side inside the loop does not break the
            // enumeration.
            foreach (DimensionInfo total in side.Where(x => x.Dimension != null &&
                         (x.DimensionType == DimensioningType.TotalWidth || x.DimensionType == DimensioningType.TotalHeight)).ToList())
            {
                if (!smartDimensions.Any(x => IsSameSpan(x, total.Dimension))) continue;
                side.Remove(total);
                view.Document.Delete(total.Dimension.Id);
            }
        }

        /// <summary>The two dimensions run the same way in the view and measure the same length.</summary>
        private bool IsSameSpan(Dimension smart, Dimension total)
        {
            if (!(smart.Curve is Line a) || !(total.Curve is Line b)) return false;
            // Lines count as parallel when their cross product is zero, and the smart line must
            // lie in the view plane, with its dot product with the view direction no more than the
            // tolerance.
            if (!a.Direction.CrossProduct(b.Direction).IsZeroLength() || Math.Abs(a.Direction.DotProduct(_viewDirection)) > Tolerance) return false;
            return Math.Abs(Span(smart) - Span(total)) <= Tolerance;
        }

        private static double Span(Dimension dimension)
        {
            // A string's span is the sum of its segments, so segments 1.0 and 2.5 give 3.5 and
            // match a single total of 3.5; null values count as 0.
            return dimension.NumberOfSegments > 0 ? dimension.Segments.Sum(x => x.Value ?? 0) : dimension.Value ?? 0;
        }
    }
}
