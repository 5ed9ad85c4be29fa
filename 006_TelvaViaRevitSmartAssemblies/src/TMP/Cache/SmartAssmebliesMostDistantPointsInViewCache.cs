using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Cache
{
    /// <summary>
    /// The extreme points of an assembly's elements in a view, per direction, found once: the
    /// dimension lines on each side are pushed out from them.
    /// </summary>
    public class SmartAssmebliesMostDistantPointsInViewCache
    {
        private readonly List<FaceAndReference> _faces = new List<FaceAndReference>();
        private readonly Dictionary<string, (XYZ, XYZ)> _byDirection = new Dictionary<string, (XYZ, XYZ)>();

        public SmartAssmebliesMostDistantPointsInViewCache(List<Element> elements, View view, ElementCutsParser cp)
        {
            foreach (Element element in elements ?? new List<Element>())
            {
                var h = cp?.Elem != null && element.Id == cp.Elem.Id && cp.h != null ? cp.h : new CopiedGeometryHelper(element, view, false);
                _faces.AddRange(h.FacesAndTransforms.Select(x => new FaceAndReference(x.Face, x.T ?? h.T)));
            }
        }

        /// <summary>
        /// point: the point lying farthest along direction; opposite: the one farthest against it.
        /// Both null when the elements have no geometry.
        /// </summary>
        public void GetMostDistantPoints(XYZ direction, out XYZ point, out XYZ opposite)
        {
            string key = direction.Normalize().ToString();
            if (!_byDirection.TryGetValue(key, out var found))
            {
                EdgeUtilities.GetMostDistantPointsByDirection(_faces, direction, out PointAndItem against, out PointAndItem along);
                found = (along?.Point, against?.Point);
                _byDirection[key] = found;
            }
            point = found.Item1;
            opposite = found.Item2;
        }
    }
}
