using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class DimensionsUtilities
    {
        /// <summary>The dimension type's snap distance between dimension lines (feet on paper); 0 when unset.</summary>
        public static double GetDimensionSnapDistance(DimensionType type)
        {
            return type?.LookupParameter("Dimension Line Snap Distance")?.AsDouble() ?? 0;
        }
    }
}
