using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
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
