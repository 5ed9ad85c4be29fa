using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class PointUtils
    {
        /// <summary>
        /// The point lies on the face: it projects into the face within tolerance.
        /// </summary>
        public static bool IsPointOnFace(this Face face, XYZ point, double tolerance = 1e-6)
        {
            if (face == null || point == null)
                return false;
            var r = face.Project(point);
            return r != null && r.Distance <= tolerance;
        }

        public static XYZ GetMiddlePoint(XYZ first, XYZ second)
        {
            return (first + second) / 2;
        }

        /// <summary>
        /// The average of the points.
        /// </summary>
        public static XYZ GetMiddlePoint(this System.Collections.Generic.IList<XYZ> points)
        {
            var sum = XYZ.Zero;
            foreach (var p in points)
                sum += p;
            return sum / points.Count;
        }

        /// <summary>How far apart the points are along the direction.</summary>
        public static double GetDistance(XYZ a, XYZ b, XYZ direction)
        {
            return System.Math.Abs((b - a).DotProduct(direction.Normalize()));
        }
    }
}
