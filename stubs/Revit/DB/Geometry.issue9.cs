// Stand-in for the Revit API (Autodesk.Revit.DB geometry): Curve.Clone, Edge.GetEndPointReference,
// CurveLoop.Create, SolidUtils.SplitVolumes, GeometryCreationUtilities.CreateExtrusionGeometry and
// BooleanOperationsUtils on the stand-in's axis-aligned box solids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract partial class Curve
    {
        public Curve Clone() => (Curve)MemberwiseClone();
    }

    public partial class Edge
    {
        public Reference GetEndPointReference(int index) =>
            new Reference(null) { ElementId = Reference.ElementId, ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_LINEAR, Target = this, EndIndex = index };
        /// <summary>Stand-in: the edge's place in its solid's edges (part of its stable representation).</summary>
        public int Index => faces.Count > 0 && faces[0].Solid != null ? faces[0].Solid.Edges.IndexOf(this) : -1;
    }

    public partial class CurveLoop
    {
        public static CurveLoop Create(IList<Curve> curves) => new CurveLoop(curves);
    }

    public static partial class SolidUtils
    {
        /// <summary>Stand-in: a box solid is one volume.</summary>
        public static IList<Solid> SplitVolumes(Solid solid) => new List<Solid> { solid };
    }

    public static partial class GeometryCreationUtilities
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

    public enum BooleanOperationsType { Union, Difference, Intersect }

    public static partial class BooleanOperationsUtils
    {
        /// <summary>Stand-in: boolean operations of boxes whose result is a box (a disjoint cutter, a cutter taking a
        /// whole slab off one side, the intersection); any other result can't be made.</summary>
        public static Solid ExecuteBooleanOperation(Solid a, Solid b, BooleanOperationsType type)
        {
            var owner = a.Faces.Size > 0 ? a.Faces.get_Item(0).Owner : null;
            double[] aMin = { a.Min.X, a.Min.Y, a.Min.Z }, aMax = { a.Max.X, a.Max.Y, a.Max.Z };
            double[] bMin = { b.Min.X, b.Min.Y, b.Min.Z }, bMax = { b.Max.X, b.Max.Y, b.Max.Z };
            bool disjoint = Enumerable.Range(0, 3).Any(i => bMax[i] <= aMin[i] || bMin[i] >= aMax[i]);
            XYZ P(double[] v) => new XYZ(v[0], v[1], v[2]);
            switch (type)
            {
                case BooleanOperationsType.Intersect:
                    if (disjoint) return new Solid();
                    return Solid.CreateBox(P(Enumerable.Range(0, 3).Select(i => Math.Max(aMin[i], bMin[i])).ToArray()),
                        P(Enumerable.Range(0, 3).Select(i => Math.Min(aMax[i], bMax[i])).ToArray()), owner);
                case BooleanOperationsType.Difference:
                    if (disjoint) return Solid.CreateBox(a.Min, a.Max, owner);
                    var open = Enumerable.Range(0, 3).Where(i => bMin[i] > aMin[i] || bMax[i] < aMax[i]).ToList();
                    if (open.Count == 1)
                    {
                        int i = open[0];
                        if (bMin[i] <= aMin[i]) aMin[i] = bMax[i];
                        else if (bMax[i] >= aMax[i]) aMax[i] = bMin[i];
                        else break;
                        return Solid.CreateBox(P(aMin), P(aMax), owner);
                    }
                    if (open.Count == 0) return new Solid();
                    break;
            }
            throw new Autodesk.Revit.Exceptions.InvalidOperationException("Failed to perform the Boolean operation for the two solids.");
        }
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: a cylindrical face (the stand-in's box solids have none; holes made as cylinders use it).</summary>
    public partial class CylindricalFace : Face
    {
        public XYZ Axis { get; set; } = XYZ.BasisZ;
        public XYZ Origin { get; set; } = XYZ.Zero;
        public override double Area => 0;
        public override XYZ ComputeNormal(UV point) => Axis.CrossProduct(XYZ.BasisX).IsZeroLength() ? XYZ.BasisY : Axis.CrossProduct(XYZ.BasisX).Normalize();
        public override IntersectionResult Project(XYZ point) => null;
        public override XYZ Evaluate(UV point) => Origin;
    }
}

namespace Autodesk.Revit.DB
{
    public abstract partial class Face
    {
        /// <summary>Where a line crosses the face: the point where it meets the face's surface inside the face.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            var line = curve as Line;
            var n = ComputeNormal(new UV(0.5, 0.5));
            if (line == null || n == null) return SetComparisonResult.Disjoint;
            XYZ p0 = line.IsBound ? line.GetEndPoint(0) : line.Origin;
            XYZ dir = line.IsBound ? line.GetEndPoint(1) - p0 : line.Direction;
            double den = dir.DotProduct(n);
            if (System.Math.Abs(den) < 1e-12) return SetComparisonResult.Disjoint;
            double t = (Evaluate(new UV(0.5, 0.5)) - p0).DotProduct(n) / den;
            if (line.IsBound && (t < -1e-9 || t > 1 + 1e-9)) return SetComparisonResult.Disjoint;
            var hit = Project(p0 + dir * t);
            if (hit == null) return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray { new IntersectionResult { XYZPoint = hit.XYZPoint, UVPoint = hit.UVPoint, Parameter = t } };
            return SetComparisonResult.Overlap;
        }
    }
}
