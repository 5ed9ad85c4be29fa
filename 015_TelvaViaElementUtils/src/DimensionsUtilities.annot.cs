using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class DimensionsUtilities
    {
        /// <summary>The dimension is drawn in the view: it belongs to it and its category is not hidden there.</summary>
        public static bool IsDimensionVisibleInView(View view, Dimension dimension)
        {
            if (view == null || dimension == null || dimension.OwnerViewId != view.Id)
                return false;
            return dimension.Category == null || dimension.Category.get_Visible(view);
        }

        /// <summary>
        /// The dimension's two outermost points lie nearer the first plane than the second (the
        /// nearer of the two points counts); onEqual is the answer when both are as near.
        /// </summary>
        public static bool IsMostExtremeDimensionPointsCloserToFirstPlane(Dimension dimension, Plane first, Plane second, bool onEqual)
        {
            List<XYZ> ends = GetDimensionExtremePoints(dimension);
            if (ends.Count == 0 || first == null || second == null)
                return false;
            double toFirst = ends.Min(p => DistanceToPlane(first, p));
            double toSecond = ends.Min(p => DistanceToPlane(second, p));
            if (System.Math.Abs(toFirst - toSecond) <= SegmentTolerance)
                return onEqual;
            return toFirst < toSecond;
        }

        private static double DistanceToPlane(Plane plane, XYZ point)
        {
            return System.Math.Abs((point - plane.Origin).DotProduct(plane.Normal.Normalize()));
        }

        /// <summary>The two ends of the dimension line's measured span.</summary>
        private static List<XYZ> GetDimensionExtremePoints(Dimension dimension)
        {
            XYZ direction = (dimension?.Curve as Line)?.Direction.Normalize();
            if (direction == null)
                return new List<XYZ>();
            List<double> values = SegmentValues(dimension);
            XYZ firstMiddle = dimension.NumberOfSegments > 0 ? dimension.Segments.First().Origin : dimension.Origin;
            XYZ start = firstMiddle - direction * (values[0] / 2);
            return new List<XYZ> { start, start + direction * values.Sum() };
        }
    }
}
