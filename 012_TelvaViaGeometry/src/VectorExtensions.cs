using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class VectorExtensions
    {
        /// <summary>
        /// VectorUtils.IsVectorsEqualAnySide called on the first vector.
        /// </summary>
        public static bool IsVectorsEqualAnySide(this XYZ first, XYZ second)
        {
            return VectorUtils.IsVectorsEqualAnySide(first, second);
        }
    }
}
