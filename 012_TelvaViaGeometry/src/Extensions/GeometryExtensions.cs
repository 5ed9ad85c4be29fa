using Autodesk.Revit.DB;

namespace TelvaVia.Geometry.Extensions
{
    public static class GeometryExtensions
    {
        public static Outline GetOutline(this BoundingBoxXYZ box)
        {
            return new Outline(box.Transform.OfPoint(box.Min), box.Transform.OfPoint(box.Max));
        }

        /// <summary>How far point lies from origin along direction; negative when it lies behind.</summary>
        public static double GetDistanceInVerctorWithSign(this XYZ origin, XYZ point, XYZ direction)
        {
            return (point - origin).DotProduct(direction.Normalize());
        }

        /// <summary>The point moved along the plane's normal into the plane.</summary>
        public static XYZ Project(this Plane plane, XYZ point)
        {
            return ProjectionUtils.PointProjectionOnPlane(plane, point);
        }

        /// <summary>
        /// The line with both ends projected into the plane; when the projection shrinks to a point
        /// the line itself is returned if keepWhenDegenerate, else null.
        /// </summary>
        public static Line Project(this Plane plane, Line line, bool keepWhenDegenerate)
        {
            XYZ start = plane.Project(line.GetEndPoint(0));
            XYZ end = plane.Project(line.GetEndPoint(1));
            if (start.DistanceTo(end) < 1e-9)
            {
                return keepWhenDegenerate ? line : null;
            }
            return Line.CreateBound(start, end);
        }
    }
}
