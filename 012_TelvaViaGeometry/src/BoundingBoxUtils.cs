using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class BoundingBoxUtils
    {
        /// <summary>
        /// Makes min hold the smaller and max the larger coordinate on each axis.
        /// </summary>
        public static void FixBBoxMinMax(ref XYZ min, ref XYZ max)
        {
            var a = min;
            var b = max;
            min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
            max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }

        /// <summary>
        /// The element's model bounding box.
        /// </summary>
        public static BoundingBoxXYZ GetBoundingBox(Element element)
        {
            return element.get_BoundingBox(null);
        }
    }
}
