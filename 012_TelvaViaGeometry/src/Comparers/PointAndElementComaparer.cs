using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry.Comparers
{
    /// <summary>
    /// Orders the points where a ray met faces by how far along the ray's direction they lie, the
    /// nearest first.
    /// </summary>
    public class PointAndElementComaparer : IComparer<Tuple<XYZ, Face>>
    {
        private readonly XYZ_ByDirectionComparer _byDirection;

        public PointAndElementComaparer(XYZ direction, Document doc)
        {
            _byDirection = new XYZ_ByDirectionComparer(direction);
        }

        public int Compare(Tuple<XYZ, Face> a, Tuple<XYZ, Face> b)
        {
            return _byDirection.Compare(a.Item1, b.Item1);
        }
    }
}
