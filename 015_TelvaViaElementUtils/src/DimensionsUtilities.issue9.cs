using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class DimensionsUtilities
    {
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
