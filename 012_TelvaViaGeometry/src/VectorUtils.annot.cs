using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class VectorUtils
    {
        /// <summary>
        /// True when the unit vectors, taken as points, lie within tolerance of each other, either
        /// way round.
        /// </summary>
        public static bool IsVectorsEqualAnySideByPointCompare(XYZ first, XYZ second, double tolerance)
        {
            XYZ a = first.Normalize();
            XYZ b = second.Normalize();
            return a.DistanceTo(b) <= tolerance || a.DistanceTo(b.Negate()) <= tolerance;
        }
    }
}
