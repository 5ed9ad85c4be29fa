using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System;

namespace TelvaVia.ElementUtils
{
    public static class DimensionsUtilities
    {
        /// <summary>The dimension type's snap distance between dimension lines (feet on paper); 0 when unset.</summary>
        public static double GetDimensionSnapDistance(DimensionType type)
        {
            return type?.LookupParameter("Dimension Line Snap Distance")?.AsDouble() ?? 0;
        }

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

        private const double SegmentTolerance = 1e-6;

        private static List<double> SegmentValues(Dimension dimension)
        {
            return dimension.NumberOfSegments > 0
                ? dimension.Segments.Select(x => x.Value ?? 0).ToList()
                : new List<double> { dimension.Value ?? 0 };
        }

        /// <summary>Some segment measures less than nothing (the references came out of order).</summary>
        public static bool HasMinusSegments(this Dimension dimension)
        {
            return dimension != null && SegmentValues(dimension).Any(x => x < -SegmentTolerance);
        }

        /// <summary>The index of the last segment that measures something; -1 when none does.</summary>
        public static int GetLastIndexOfNonZeroSegment(this Dimension dimension)
        {
            List<double> values = SegmentValues(dimension);
            return values.FindLastIndex(x => Math.Abs(x) > SegmentTolerance);
        }

        /// <summary>The dimension has two or more segments, all of one length.</summary>
        public static bool AreDimesionSegmentsEqual(this Dimension dimension)
        {
            List<double> values = SegmentValues(dimension);
            return values.Count > 1 && values.All(x => Math.Abs(x - values[0]) <= SegmentTolerance);
        }

        /// <summary>The elements the dimension's references belong to, in reference order.</summary>
        public static IEnumerable<Element> GetElements(this Dimension dimension)
        {
            return dimension.References.Cast<Reference>()
                .Select(x => dimension.Document.GetElement(x.ElementId))
                .Where(x => x != null);
        }
    }
}
