using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Calculate.Intersections
{
    /// <summary>
    /// A box whose sides follow two given directions (and their cross product) rather than the
    /// model axes. It is the smallest such box that holds the four corner points it is built from.
    /// </summary>
    public class OrientedXYZBox
    {
        private const double Tolerance = 1e-9;
        private readonly XYZ[] _axes;
        private readonly double[] _min = new double[3];
        private readonly double[] _max = new double[3];

        public OrientedXYZBox(XYZ p1, XYZ p2, XYZ p3, XYZ p4, XYZ facing, XYZ side, bool isNotVerticalElement)
        {
            XYZ a = facing.Normalize();
            XYZ b = side.Normalize();
            _axes = new[] { a, b, a.CrossProduct(b).Normalize() };
            for (int i = 0; i < 3; i++)
            {
                _min[i] = double.MaxValue;
                _max[i] = double.MinValue;
                foreach (XYZ p in new[] { p1, p2, p3, p4 })
                {
                    double d = p.DotProduct(_axes[i]);
                    _min[i] = Math.Min(_min[i], d);
                    _max[i] = Math.Max(_max[i], d);
                }
            }
        }

        /// <summary>
        /// True when the segment from start to end passes through the box; a segment that only
        /// touches a side counts when includeEdge is set.
        /// </summary>
        public bool IsIntersecting(XYZ start, XYZ end, bool includeEdge = true)
        {
            double t0 = 0, t1 = 1;
            double tol = includeEdge ? Tolerance : -Tolerance;
            for (int i = 0; i < 3; i++)
            {
                double s = start.DotProduct(_axes[i]);
                double d = end.DotProduct(_axes[i]) - s;
                double lo = _min[i] - tol, hi = _max[i] + tol;
                if (Math.Abs(d) < Tolerance)
                {
                    if (s < lo || s > hi) return false;
                    continue;
                }
                double ta = (lo - s) / d, tb = (hi - s) / d;
                if (ta > tb) { double t = ta; ta = tb; tb = t; }
                t0 = Math.Max(t0, ta);
                t1 = Math.Min(t1, tb);
                if (includeEdge ? t0 > t1 : t0 >= t1) return false;
            }
            return true;
        }

        /// <summary>The eight corners: bit 0 picks the first axis' max, bit 1 the second, bit 2 the third.</summary>
        public XYZ GetCorner(int index)
        {
            XYZ p = XYZ.Zero;
            for (int i = 0; i < 3; i++)
                p = p + _axes[i] * (((index >> i) & 1) == 1 ? _max[i] : _min[i]);
            return p;
        }

        /// <summary>Draws the twelve edges as model lines, for checking the box in the model.</summary>
        public void DrawBox(Document doc)
        {
            for (int i = 0; i < 8; i++)
                for (int axis = 0; axis < 3; axis++)
                {
                    if (((i >> axis) & 1) == 1) continue;
                    XYZ a = GetCorner(i), b = GetCorner(i | (1 << axis));
                    if (a.DistanceTo(b) < Tolerance) continue;
                    XYZ normal = _axes[(axis + 1) % 3];
                    doc.Create.NewModelCurve(Line.CreateBound(a, b), SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(normal, a)));
                }
        }
    }
}
