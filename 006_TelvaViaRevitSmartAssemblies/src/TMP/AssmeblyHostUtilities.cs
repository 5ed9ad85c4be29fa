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

    /// <summary>Extreme points of the assembly's elements, worked out without the view cache.</summary>
    public static class SmartAssembliesCachedCalculations
    {
        /// <summary>
        /// The point of the elements' geometry (the main element's copied faces, the others' own)
        /// lying farthest along direction, from which a dimension line is pushed out; far: the one
        /// farthest against it. The start point stands in when there is no geometry.
        /// </summary>
        public static XYZ GetPointToPushDimensionLineFromOLD(out XYZ far, List<Element> elements, View view, Transform t, List<Face> mainFaces,
            XYZ direction, XYZ startPoint, XYZ orientation, XYZ sideOrientation)
        {
            var faces = (mainFaces ?? new List<Face>()).Select(f => new FaceAndReference(f, t)).ToList();
            foreach (var e in elements ?? new List<Element>())
            {
                var h = new CopiedGeometryHelper(e, view, false);
                faces.AddRange(h.FacesAndTransforms.Select(x => new FaceAndReference(x.Face, x.T ?? h.T)));
            }
            EdgeUtilities.GetMostDistantPointsByDirection(faces, direction, out PointAndItem against, out PointAndItem along);
            far = against?.Point ?? startPoint;
            return along?.Point ?? startPoint;
        }
    }
}
