using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    /// <summary>Orders points by how far they lie along a direction (1: the first lies further).</summary>
    public class XYZ_ByDirectionComparer : IComparer<XYZ>
    {
        private readonly XYZ _direction;

        public XYZ_ByDirectionComparer(XYZ direction)
        {
            _direction = direction.Normalize();
        }

        public int Compare(XYZ a, XYZ b)
        {
            double d = a.DotProduct(_direction) - b.DotProduct(_direction);
            if (System.Math.Abs(d) < 1e-9)
                return 0;
            return d > 0 ? 1 : -1;
        }
    }
}
