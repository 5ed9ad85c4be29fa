using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class ProjectionUtils
    {
        /// <summary>
        /// The foot of the perpendicular from point to the line (unbound lines are taken whole).
        /// </summary>
        public static XYZ GetPointProjected(this Line line, XYZ point)
        {
            var d = line.Direction.Normalize();
            var o = line.Origin;
            return o + d * (point - o).DotProduct(d);
        }

        /// <summary>
        /// The point projected square onto the plane.
        /// </summary>
        public static XYZ PointProjectionOnPlane(this Plane plane, XYZ point)
        {
            return PointProjectionOnPlane(plane.Normal, plane.Origin, point);
        }

        public static XYZ PointProjectionOnPlane(XYZ planeNormal, XYZ planeOrigin, XYZ point)
        {
            var n = planeNormal.Normalize();
            return point - n * (point - planeOrigin).DotProduct(n);
        }

        /// <summary>The point projected onto the face; null when it falls outside it.</summary>
        public static XYZ GetPointProjected(this Face face, XYZ point)
        {
            return face?.Project(point)?.XYZPoint;
        }

        /// <summary>The foot of the perpendicular from the point to the (unbound) line.</summary>
        public static XYZ GetPointProjectedPerpendicular(Line line, XYZ point)
        {
            return GetPointProjected(line, point);
        }
    }
}
