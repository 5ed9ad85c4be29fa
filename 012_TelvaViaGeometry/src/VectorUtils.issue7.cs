using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class VectorUtils
    {
        /// <summary>
        /// True when the two vectors point the same way or exactly opposite ways, whatever their
        /// lengths.
        /// </summary>
        public static bool IsVectorsEqualAnySide(XYZ first, XYZ second)
        {
            XYZ a = first.Normalize();
            XYZ b = second.Normalize();
            return a.IsAlmostEqualTo(b, 1e-6) || a.IsAlmostEqualTo(b.Negate(), 1e-6);
        }
    }
}
