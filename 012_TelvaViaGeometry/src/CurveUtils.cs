using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class CurveUtils
    {
        /// <summary>
        /// End point 0 or 1 of a bound curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }
    }
}
