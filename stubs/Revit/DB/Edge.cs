// Stand-in for the Revit API (Autodesk.Revit.DB.Edge).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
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
        /// <summary>
        /// This stub returns only the two end points, even for a curved edge, whereas Revit
        /// tessellates a curved edge into more points along it.
        /// </summary>
        public IList<XYZ> Tessellate() => new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) };

        public Reference GetEndPointReference(int index) =>
            new Reference(null) { ElementId = Reference.ElementId, ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_LINEAR, Target = this, EndIndex = index };
        /// <summary>Stand-in: the edge's place in its solid's edges (part of its stable representation).</summary>
        public int Index => faces.Count > 0 && faces[0].Solid != null ? faces[0].Solid.Edges.IndexOf(this) : -1;
    }
}
