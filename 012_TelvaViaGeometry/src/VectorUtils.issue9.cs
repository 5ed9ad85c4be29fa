using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class VectorUtils
    {
        /// <summary>
        /// The vector with its part along the plane's normal taken away.
        /// </summary>
        public static XYZ GetVectorOnPlane(this XYZ vector, Plane plane)
        {
            var n = plane.Normal.Normalize();
            return vector - n * vector.DotProduct(n);
        }

        /// <summary>
        /// Same direction (both normalized, within 1e-6).
        /// </summary>
        public static bool IsVectorsEqual(this XYZ first, XYZ second)
        {
            if (first == null || second == null)
                return false;
            return first.Normalize().IsAlmostEqualTo(second.Normalize(), 1e-6);
        }

        /// <summary>
        /// The vector from start to end.
        /// </summary>
        public static XYZ GetVector(XYZ start, XYZ end)
        {
            return end - start;
        }

        /// <summary>
        /// The vector has a positive part along side.
        /// </summary>
        public static bool IsVectorPointingToSide(this XYZ vector, XYZ side)
        {
            return vector.DotProduct(side) > 1e-9;
        }
    }
}
