using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class LineUtils
    {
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
    }
}
