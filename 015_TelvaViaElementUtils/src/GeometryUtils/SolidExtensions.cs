using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils.GeometryUtils
{
    public static class SolidExtensions
    {
        /// <summary>
        /// Adds the element's non-empty solids with the transform of the instance they come from
        /// (Identity for solids of the element itself).
        /// </summary>
        public static void GetSolidsAndTransforms(this Element element, ref List<Tuple<Transform, Solid>> solids,
            bool computeReferences, Options options)
        {
            options = options ?? new Options();
            options.ComputeReferences = computeReferences;
            var geometry = element.get_Geometry(options);
            if (geometry == null)
                return;
            foreach (var g in geometry)
            {
                if (g is Solid s && s.Volume > 0)
                    solids.Add(Tuple.Create(Transform.Identity, s));
                else if (g is GeometryInstance gi)
                    foreach (var sg in gi.GetSymbolGeometry().OfType<Solid>().Where(x => x.Volume > 0))
                        solids.Add(Tuple.Create(gi.Transform, sg));
            }
        }
    }
}
