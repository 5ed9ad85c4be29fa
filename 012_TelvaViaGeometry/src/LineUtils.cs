using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class LineUtils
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

        public static Line NewLineBound(XYZ start, XYZ end)
        {
            return Line.CreateBound(start, end);
        }

        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        public static bool IsLinesPerpendicular(Curve a, Curve b)
        {
            return System.Math.Abs(a.GetVectorOfCurve().DotProduct(b.GetVectorOfCurve())) < 1e-6;
        }

        /// <summary>The line moved by the vector.</summary>
        public static Line MoveLine(this Line line, XYZ translation)
        {
            return (Line)line.CreateTransformed(Transform.CreateTranslation(translation));
        }

        /// <summary>The line drawn on from its start to the foot of the point on its line (kept when the point lies within it).</summary>
        public static Line LengthenLineToPoint(Line line, XYZ point)
        {
            XYZ start = line.GetEndPoint(0);
            XYZ direction = line.Direction.Normalize();
            double along = (point - start).DotProduct(direction);
            return along > line.Length ? Line.CreateBound(start, start + direction * along) : line;
        }

        /// <summary>The unbound line the line lies on.</summary>
        public static Line MakeLineUnbound(this Line line)
        {
            return Line.CreateUnbound(line.Origin, line.Direction);
        }
    }
}
