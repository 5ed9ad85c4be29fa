// Stand-in for the Revit API (Autodesk.Revit.DB.GeometryCreationUtilities).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class GeometryCreationUtilities
    {
        /// <summary>Stand-in: the box spanned by the loops' points and the same points moved by the extrusion.</summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            var points = profileLoops.SelectMany(l => l).SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            var moved = extrusionDir.Normalize() * extrusionDist;
            points.AddRange(points.Select(p => p + moved).ToList());
            return Solid.CreateBox(new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)), null);
        }
    }
}
