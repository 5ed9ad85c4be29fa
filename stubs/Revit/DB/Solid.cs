// Stand-in for the Revit API (Autodesk.Revit.DB.Solid).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges { get; } = new EdgeArray();
        public double Volume { get; internal set; }
        public XYZ ComputeCentroid() => Centroid;
        internal XYZ Centroid { get; set; }
        internal XYZ Min, Max;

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
}
