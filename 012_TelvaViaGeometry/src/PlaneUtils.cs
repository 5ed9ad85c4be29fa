using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class PlaneUtils
    {
        /// <summary>The plane through origin spanned by the two axes (its normal is xAxis x yAxis).</summary>
        public static Plane NewPlane(XYZ xAxis, XYZ yAxis, XYZ origin)
        {
            return Plane.CreateByOriginAndBasis(origin, xAxis.Normalize(), yAxis.Normalize());
        }

        public static Plane NewPlane(XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }

        public static bool PointLiesOnThePlane(XYZ normal, XYZ origin, XYZ point)
        {
            return System.Math.Abs((point - origin).DotProduct(normal.Normalize())) < 1e-6;
        }

        /// <summary>Both ends of the curve lie on the plane.</summary>
        public static bool LineLiesOnThePlane(Plane plane, Curve curve)
        {
            return PointLiesOnThePlane(plane.Normal, plane.Origin, curve.GetEndPoint(0)) && PointLiesOnThePlane(plane.Normal, plane.Origin, curve.GetEndPoint(1));
        }
    }
}
