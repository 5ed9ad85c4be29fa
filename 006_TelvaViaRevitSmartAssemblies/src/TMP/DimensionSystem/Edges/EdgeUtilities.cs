using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges
{
    /// <summary>
    /// Extreme points and edges of a geometry along a direction.
    /// </summary>
    public static class EdgeUtilities
    {
        /// <summary>
        /// mdp0 is the edge end point lying farthest against direction, mdp1 the one farthest
        /// along it, both in model space (each face's points mapped by its transform, t when it
        /// has none). Both stay null when the faces have no edges.
        /// </summary>
        public static void GetMostDistantPointsByDirection(Document doc, List<FaceAndReference> allFaces, XYZ direction,
            Transform t, out PointAndItem mdp0, out PointAndItem mdp1)
        {
            GetMostDistant(allFaces.Where(x => x.Face != null).Select(x => (x.Face, x.T ?? t)), direction, out mdp0, out mdp1);
        }

        public static void GetMostDistantPointsByDirection(List<FaceAndReference> allFaces, XYZ direction,
            out PointAndItem mdp0, out PointAndItem mdp1)
        {
            GetMostDistantPointsByDirection(null, allFaces, direction, null, out mdp0, out mdp1);
        }

        /// <summary>
        /// Same for plain faces mapped by t. With the front cutting planes given and
        /// skipCutOut set, the faces of pieces cut off at front and back are left out.
        /// </summary>
        public static void GetMostDistantPointsByDirection(Document doc, List<Face> allFaces, XYZ direction, Transform t,
            out PointAndItem mdp0, out PointAndItem mdp1, CuttingPlanes frontCuttingPlanes = null, bool skipCutOut = false)
        {
            var faces = allFaces.AsEnumerable();
            if (skipCutOut && frontCuttingPlanes != null)
                faces = faces.Where(f => !frontCuttingPlanes.CutOutSolidsFaces.Any(x => ReferenceEquals(x.Face, f)));
            GetMostDistant(faces.Select(f => (f, t)), direction, out mdp0, out mdp1);
        }

        private static void GetMostDistant(IEnumerable<(Face face, Transform t)> faces, XYZ direction,
            out PointAndItem mdp0, out PointAndItem mdp1)
        {
            mdp0 = null;
            mdp1 = null;
            double min = double.MaxValue, max = double.MinValue;
            foreach (var (face, t) in faces)
            {
                foreach (EdgeArray loop in face.EdgeLoops)
                {
                    foreach (Edge edge in loop)
                    {
                        foreach (var local in edge.Tessellate())
                        {
                            var p = t == null ? local : t.OfPoint(local);
                            var d = p.DotProduct(direction);
                            if (d < min - 1e-9)
                            {
                                min = d;
                                mdp0 = new PointAndItem(p, edge);
                            }
                            if (d > max + 1e-9)
                            {
                                max = d;
                                mdp1 = new PointAndItem(p, edge);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The edge whose middle lies farthest along edgeDir (measured on lineToIntersect), among
        /// the edges running across edgeDir in the plane seen along crossWithZResult; among all
        /// edges when none does. Null for no edges.
        /// </summary>
        public static Edge GetMostDistantEdge(Document doc, List<Edge> allEdges, XYZ edgeDir, XYZ crossWithZResult,
            XYZ crossWith, Line lineToIntersect)
        {
            if (allEdges == null || allEdges.Count == 0)
                return null;
            var across = edgeDir.CrossProduct(crossWithZResult);
            var candidates = across.IsZeroLength()
                ? new List<Edge>()
                : allEdges.FindAll(e => e.AsCurve() is Line l && l.Direction.CrossProduct(across).IsZeroLength());
            if (candidates.Count == 0)
                candidates = allEdges;
            var origin = lineToIntersect?.Origin ?? XYZ.Zero;
            return candidates.OrderByDescending(e => (e.Evaluate(0.5) - origin).DotProduct(edgeDir)).First();
        }

        /// <summary>
        /// The middle of an edge loop: the mean of its edges' end points, in the face's geometry;
        /// isClosed tells whether the edges close into a loop (each end meets another edge).
        /// </summary>
        public static XYZ GetEdgeArrayCenter(EdgeArray ea, Face face, out bool isClosed)
        {
            List<XYZ> ends = ea.Cast<Edge>().SelectMany(e => new[] { e.AsCurve().GetEndPoint(0), e.AsCurve().GetEndPoint(1) }).ToList();
            isClosed = ends.Count >= 4 && ends.All(p => ends.Count(q => q.IsAlmostEqualTo(p)) >= 2);
            if (ends.Count == 0)
                return null;
            return new XYZ(ends.Average(p => p.X), ends.Average(p => p.Y), ends.Average(p => p.Z));
        }
    }
}
