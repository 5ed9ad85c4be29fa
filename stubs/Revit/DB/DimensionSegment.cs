// Stand-in for the Revit API (Autodesk.Revit.DB.DimensionSegment and DimensionSegmentArray): one segment of a
// multi-segment dimension, between two neighbouring references along the dimension line.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DimensionSegment
    {
        public DimensionSegment(double value, XYZ origin) { Value = value; Origin = origin; TextPosition = origin; }
        /// <summary>The measured length; null only for dimensions that measure no length.</summary>
        public double? Value { get; }
        /// <summary>The middle of the segment on the dimension line.</summary>
        public XYZ Origin { get; }
        public XYZ TextPosition { get; set; }
    }
}
