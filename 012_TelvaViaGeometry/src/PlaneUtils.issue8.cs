using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class PlaneUtils
    {
        /// <summary>The plane through origin spanned by the two axes (its normal is xAxis x yAxis).</summary>
        public static Plane NewPlane(XYZ xAxis, XYZ yAxis, XYZ origin)
        {
            return Plane.CreateByOriginAndBasis(origin, xAxis.Normalize(), yAxis.Normalize());
        }
    }
}
