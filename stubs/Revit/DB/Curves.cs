// Stand-in for the Revit API (Autodesk.Revit.DB curves): Curve, Line and Arc with real geometry.
using System;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public abstract partial class Curve : GeometryObject
    {
        protected XYZ start, end;
        public bool IsBound { get; protected set; } = true;
        public XYZ GetEndPoint(int index)
        {
            if (!IsBound) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve is unbound.");
            if (index != 0 && index != 1) throw new ArgumentOutOfRangeException(nameof(index));
            return index == 0 ? start : end;
        }
        public Reference GetEndPointReference(int index) => new Reference(null) { EndIndex = index, Target = this };
        public abstract double Length { get; }
        public double ApproximateLength => Length;
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public Reference Reference { get; set; }
        public virtual IntersectionResult Project(XYZ point) => null;
        public double Distance(XYZ point) { var r = Project(point); return r == null ? double.NaN : r.Distance; }
    }

    public partial class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public double Parameter { get; set; }
        public double Distance { get; set; }
        public UV UVPoint { get; set; }
    }

    public partial class Line : Curve
    {
        private XYZ origin, direction;
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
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
            if (o == null) return SetComparisonResult.Disjoint;
            var r = o.origin.Subtract(origin);
            var c = direction.CrossProduct(o.direction);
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

    public partial class Arc : Curve
    {
        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        private double a0, a1;
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            var arc = new Arc { Center = center, Radius = radius, XDirection = xAxis.Normalize(), YDirection = yAxis.Normalize(), a0 = startAngle, a1 = endAngle };
            arc.start = arc.At(startAngle); arc.end = arc.At(endAngle);
            return arc;
        }
        private XYZ At(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));
        public override double Length => Radius * Math.Abs(a1 - a0);
        public override XYZ Evaluate(double parameter, bool normalized) => At(normalized ? a0 + (a1 - a0) * parameter : parameter);
        public override Curve CreateTransformed(Transform t)
        {
            var arc = Create(t.OfPoint(Center), Radius, a0, a1, t.OfVector(XDirection), t.OfVector(YDirection));
            return arc;
        }
    }

    public enum SetComparisonResult { Disjoint = 2, Overlap = 4, Subset = 8, Superset = 16, Equal = 64 }

    public partial class IntersectionResultArray : System.Collections.Generic.List<IntersectionResult>
    {
        public int Size => Count;
        public void Append(IntersectionResult r) => Add(r);
        public IntersectionResult get_Item(int i) => this[i];
    }

    public abstract partial class GeometryObject
    {
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class ApplicationException : System.Exception
    {
        public ApplicationException(string message) : base(message) { }
    }
    public partial class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() : base("The user aborted the pick operation.") { }
        public OperationCanceledException(string message) : base(message) { }
    }
    public partial class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }
    public partial class ArgumentsInconsistentException : ApplicationException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }
    public partial class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
