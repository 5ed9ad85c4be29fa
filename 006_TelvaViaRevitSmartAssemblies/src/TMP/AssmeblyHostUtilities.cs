using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>The main element of an assembly as the dimension lines start from it.</summary>
    public static class AssmeblyHostUtilities
    {
        /// <summary>
        /// The main element's location line; for an element placed by a point, the line across its
        /// bounding box along the view's right direction.
        /// </summary>
        public static Line GetAssemblyLocationLine(Element mainElement, View view)
        {
            if (mainElement.Location is LocationCurve lc && lc.Curve != null)
                return LineUtils.NewLineBound(lc.Curve.GetEndPoint(0), lc.Curve.GetEndPoint(1));
            var box = mainElement.get_BoundingBox(null);
            XYZ centre = (box.Min + box.Max) / 2;
            double half = System.Math.Abs((box.Max - box.Min).DotProduct(view.RightDirection)) / 2;
            return LineUtils.NewLineBound(centre - view.RightDirection * half, centre + view.RightDirection * half);
        }
    }
}
