// Stand-in for the Revit API (Autodesk.Revit.DB.Line).
using System;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private XYZ origin, direction;
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            // Rejects only lengths under 1e-6 here, whereas Revit's limit is the application's
            // ShortCurveTolerance, which is far larger.
            if (endpoint1.DistanceTo(endpoint2) < 1e-6) throw new ArgumentsInconsistentException("Curve length is too small.");
            return new Line { start = endpoint1, end = endpoint2, origin = endpoint1, direction = endpoint2.Subtract(endpoint1).Normalize() };
        }
        public static Line CreateUnbound(XYZ origin, XYZ direction) =>
            new Line { origin = origin, direction = direction.Normalize(), IsBound = false };
        public XYZ Origin => origin;
        public XYZ Direction => direction;
        public override double Length => IsBound ? start.DistanceTo(end) : double.PositiveInfinity;
        public override XYZ Evaluate(double parameter, bool normalized) =>
            normalized ? start.Add(end.Subtract(start).Multiply(parameter)) : origin.Add(direction.Multiply(parameter));
        public override Curve CreateTransformed(Transform t) =>
            IsBound ? CreateBound(t.OfPoint(start), t.OfPoint(end)) : CreateUnbound(t.OfPoint(origin), t.OfVector(direction));
        public override IntersectionResult Project(XYZ point)
        {
            var p = point.Subtract(origin).DotProduct(direction);
            if (IsBound) p = Math.Max(0, Math.Min(Length, p));
            var q = origin.Add(direction.Multiply(p));
            return new IntersectionResult { XYZPoint = q, Parameter = p, Distance = q.DistanceTo(point) };
        }
        public SetComparisonResult Intersect(Curve other, out IntersectionResultArray results)
        {
            results = null;
            var o = other as Line;
            // Curves other than lines never intersect here, whereas Revit also intersects lines
            // with arcs and other curves.
            if (o == null) return SetComparisonResult.Disjoint;
            var r = o.origin.Subtract(origin);
            var c = direction.CrossProduct(o.direction);
            // Any two collinear lines give Equal here, even bound segments that don't overlap;
            // Revit gives Disjoint, Subset or Superset as their extents decide.
            if (c.IsZeroLength()) return r.CrossProduct(direction).IsZeroLength() ? SetComparisonResult.Equal : SetComparisonResult.Disjoint;
            if (Math.Abs(r.DotProduct(c)) > 1e-9) return SetComparisonResult.Disjoint;
            var t = r.CrossProduct(o.direction).DotProduct(c) / c.DotProduct(c);
            var u = r.CrossProduct(direction).DotProduct(c) / c.DotProduct(c);
            if (IsBound && (t < -1e-9 || t > Length + 1e-9) || o.IsBound && (u < -1e-9 || u > o.Length + 1e-9)) return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray();
            results.Append(new IntersectionResult { XYZPoint = origin.Add(direction.Multiply(t)), Parameter = t });
            return SetComparisonResult.Overlap;
        }
        public SetComparisonResult Intersect(Curve other) => Intersect(other, out _);
    }
}
