// Stand-in for the Revit API (Autodesk.Revit.DB.SolidUtils).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform t)
        {
            // Rotations give an axis-aligned box here, unlike Revit.
            var a = t.OfPoint(solid.Min); var b = t.OfPoint(solid.Max);
            var owner = (solid.Faces.Size > 0 ? solid.Faces.get_Item(0).Owner : null);
            return Solid.CreateBox(new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)), new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)), owner);
        }

        /// <summary>Stand-in: a box solid is one volume.</summary>
        public static IList<Solid> SplitVolumes(Solid solid) => new List<Solid> { solid };
    }
}
