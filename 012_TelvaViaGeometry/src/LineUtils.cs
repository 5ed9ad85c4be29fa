using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class LineUtils
    {
        /// <summary>
        /// Two lines are equal when end point 0 matches end point 0 and end point 1 matches end
        /// point 1; a reversed line is another line, as LineComparer's hash expects.
        /// </summary>
        public static bool AreLinesEqual(Line x, Line y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return CurveUtils.GetEndPoint(x, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(y, 0))
                && CurveUtils.GetEndPoint(x, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(y, 1));
        }
    }
}
