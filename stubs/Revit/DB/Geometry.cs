// Stand-in for the Revit API (Autodesk.Revit.DB geometry): an element's geometry is a box Solid made
// from its bounding box: six PlanarFaces and their twelve edges, each with a Reference to the element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE, REFERENCE_TYPE_FOREIGN, REFERENCE_TYPE_INSTANCE, REFERENCE_TYPE_CUT_EDGE, REFERENCE_TYPE_MESH, REFERENCE_TYPE_SUBELEMENT }

    public partial class Reference
    {
        public Reference(Element element) { if (element != null) ElementId = element.Id; }
        public ElementId ElementId { get; set; } = ElementId.InvalidElementId;
        public ElementReferenceType ElementReferenceType { get; set; } = ElementReferenceType.REFERENCE_TYPE_NONE;
        public XYZ GlobalPoint { get; set; }
        public UV UVPoint { get; set; }
        /// <summary>Stand-in: the geometry this reference points at (a face or an edge), and an end index for curve ends.</summary>
        public GeometryObject Target { get; set; }
        public int EndIndex { get; set; } = -1;
        public string ConvertToStableRepresentation(Document document) => $"{UniqueOf(document)}:{(Target as Face)?.Index ?? -1}:{EndIndex}" + (Target is Edge edge ? $":E{edge.Index}" : "");
        private string UniqueOf(Document document) => document?.GetElement(ElementId)?.UniqueId ?? ElementId.ToString();
        public bool EqualTo(Reference other) => other != null && other.ElementId == ElementId && ReferenceEquals(other.Target, Target) && other.EndIndex == EndIndex;
    }

    public partial class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
    }

    public partial class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> items;
        public GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }
        public GeometryElement GetTransformed(Transform t) => new GeometryElement(items.Select(g => g is Solid s ? (GeometryObject)SolidUtils.CreateTransformed(s, t) : g));
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public partial class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement symbolGeometry;
        public GeometryInstance(GeometryElement symbolGeometry, Transform transform) { this.symbolGeometry = symbolGeometry; Transform = transform; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => symbolGeometry;
        public GeometryElement GetInstanceGeometry() => symbolGeometry.GetTransformed(Transform);
        public GeometryElement GetInstanceGeometry(Transform t) => symbolGeometry.GetTransformed(t.Multiply(Transform));
    }

    public partial class Element
    {
        public virtual GeometryElement get_Geometry(Options options)
        {
            var solid = GetBoxSolid();
            return solid == null ? null : new GeometryElement(new GeometryObject[] { solid });
        }
        private Solid boxSolid;
        private BoundingBoxXYZ boxOf;
        /// <summary>Stand-in: the box solid of the element's bounding box (kept while the box is the same, so references stay stable).</summary>
        public Solid GetBoxSolid()
        {
            if (BoundingBox == null) return null;
            if (boxSolid == null || !ReferenceEquals(boxOf, BoundingBox)) { boxSolid = Solid.CreateBox(BoundingBox.Min, BoundingBox.Max, this); boxOf = BoundingBox; }
            return boxSolid;
        }
    }

    public partial class Solid : GeometryObject
    {
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges { get; } = new EdgeArray();
        public double Volume { get; internal set; }
        public XYZ ComputeCentroid() => Centroid;
        internal XYZ Centroid { get; set; }
        internal XYZ Min, Max;
        public BoundingBoxXYZ GetBoundingBox() => new BoundingBoxXYZ { Min = Min, Max = Max };

        /// <summary>Stand-in: an axis-aligned box with six planar faces (-X, +X, -Y, +Y, -Z, +Z) and twelve edges.</summary>
        public static Solid CreateBox(XYZ min, XYZ max, Element owner)
        {
            var s = new Solid { Min = min, Max = max, Centroid = (min + max) / 2 };
            var d = max - min;
            s.Volume = d.X * d.Y * d.Z;
            XYZ P(int i, int j, int k) => new XYZ(i == 0 ? min.X : max.X, j == 0 ? min.Y : max.Y, k == 0 ? min.Z : max.Z);
            var faceCorners = new[]
            {
                (XYZ.BasisX.Negate(), new[] { P(0,0,0), P(0,0,1), P(0,1,1), P(0,1,0) }),
                (XYZ.BasisX, new[] { P(1,0,0), P(1,1,0), P(1,1,1), P(1,0,1) }),
                (XYZ.BasisY.Negate(), new[] { P(0,0,0), P(1,0,0), P(1,0,1), P(0,0,1) }),
                (XYZ.BasisY, new[] { P(0,1,0), P(0,1,1), P(1,1,1), P(1,1,0) }),
                (XYZ.BasisZ.Negate(), new[] { P(0,0,0), P(0,1,0), P(1,1,0), P(1,0,0) }),
                (XYZ.BasisZ, new[] { P(0,0,1), P(1,0,1), P(1,1,1), P(0,1,1) }),
            };
            var edges = new Dictionary<string, Edge>();
            int index = 0;
            foreach (var (normal, corners) in faceCorners)
            {
                var face = new PlanarFace(normal, corners[0], index++, owner) { Solid = s, MaterialElementId = owner?.BoxMaterialId() ?? ElementId.InvalidElementId };
                var loop = new EdgeArray();
                for (int i = 0; i < 4; i++)
                {
                    var a = corners[i]; var b = corners[(i + 1) % 4];
                    var key = string.Join("|", new[] { a.ToString(), b.ToString() }.OrderBy(x => x));
                    if (!edges.TryGetValue(key, out var edge))
                    {
                        edges[key] = edge = new Edge(Line.CreateBound(a, b), owner);
                        s.Edges.Append(edge);
                    }
                    edge.faces.Add(face);
                    loop.Append(edge);
                }
                face.EdgeLoops.Append(loop);
                face.Corners = corners;
                s.Faces.Append(face);
            }
            return s;
        }
    }

    public static partial class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform t)
        {
            var a = t.OfPoint(solid.Min); var b = t.OfPoint(solid.Max);
            var owner = (solid.Faces.Size > 0 ? solid.Faces.get_Item(0).Owner : null);
            return Solid.CreateBox(new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)), new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)), owner);
        }
        public static Solid Clone(Solid solid) => solid;
    }

    public abstract partial class Face : GeometryObject
    {
        internal Element Owner;
        public Reference Reference { get; protected set; }
        public int Index { get; protected set; }
        public Solid Solid { get; internal set; }
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
        public ElementId MaterialElementId { get; set; } = ElementId.InvalidElementId;
        public abstract double Area { get; }
        public abstract XYZ ComputeNormal(UV point);
        public abstract IntersectionResult Project(XYZ point);
        public abstract XYZ Evaluate(UV point);
        public IList<CurveLoop> GetEdgesAsCurveLoops() =>
            EdgeLoops.Cast<EdgeArray>().Select(l => new CurveLoop(l.Cast<Edge>().Select(e => e.AsCurve()))).ToList();
        public BoundingBoxUV GetBoundingBox() => new BoundingBoxUV(0, 0, 1, 1);
        public bool IsInside(UV point) => point.U >= 0 && point.V >= 0 && point.U <= 1 && point.V <= 1;
    }

    public partial class BoundingBoxUV
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; }
        public UV Max { get; set; }
    }

    public partial class PlanarFace : Face
    {
        internal XYZ[] Corners;
        public PlanarFace(XYZ normal, XYZ origin, int index, Element owner)
        {
            FaceNormal = normal.Normalize(); Origin = origin; Index = index; Owner = owner;
            Reference = new Reference(owner) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_SURFACE, Target = this };
        }
        public XYZ FaceNormal { get; }
        public XYZ Normal => FaceNormal;
        public XYZ Origin { get; }
        public override double Area => Corners == null ? 0 : (Corners[1] - Corners[0]).GetLength() * (Corners[3] - Corners[0]).GetLength();
        public override XYZ ComputeNormal(UV point) => FaceNormal;
        public override XYZ Evaluate(UV p) => Corners == null ? Origin : Corners[0] + (Corners[1] - Corners[0]) * p.U + (Corners[3] - Corners[0]) * p.V;
        public override IntersectionResult Project(XYZ point)
        {
            var d = (point - Origin).DotProduct(FaceNormal);
            var q = point - FaceNormal * d;
            if (Corners != null)
            {
                var u = Corners[1] - Corners[0]; var v = Corners[3] - Corners[0];
                var uu = (q - Corners[0]).DotProduct(u) / u.DotProduct(u);
                var vv = (q - Corners[0]).DotProduct(v) / v.DotProduct(v);
                if (uu < -1e-9 || vv < -1e-9 || uu > 1 + 1e-9 || vv > 1 + 1e-9) return null;
                return new IntersectionResult { XYZPoint = q, Distance = Math.Abs(d), UVPoint = new UV(uu, vv) };
            }
            return new IntersectionResult { XYZPoint = q, Distance = Math.Abs(d) };
        }
    }

    public partial class Edge : GeometryObject
    {
        private readonly Curve curve;
        internal readonly List<Face> faces = new List<Face>();
        public Edge(Curve curve, Element owner)
        {
            this.curve = curve;
            Reference = new Reference(owner) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_LINEAR, Target = this };
        }
        public Reference Reference { get; }
        public double ApproximateLength => curve.Length;
        public Curve AsCurve() => curve;
        public Face GetFace(int index) => index < faces.Count ? faces[index] : null;
        public XYZ Evaluate(double parameter) => curve.Evaluate(parameter, true);
        public IList<XYZ> Tessellate() => new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) };
    }

    public partial class FaceArray : List<Face>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Face f) => Add(f);
        public Face get_Item(int i) => this[i];
    }

    public partial class EdgeArray : List<Edge>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Edge e) => Add(e);
        public Edge get_Item(int i) => this[i];
    }

    public partial class EdgeArrayArray : List<EdgeArray>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(EdgeArray e) => Add(e);
        public EdgeArray get_Item(int i) => this[i];
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves;
        public CurveLoop() { curves = new List<Curve>(); }
        public CurveLoop(IEnumerable<Curve> curves) { this.curves = curves.ToList(); }
        public void Append(Curve c) => curves.Add(c);
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }
}
