/*
 * Builds dimensions across a slantwise cut from the end points of its faces' edges. EndPoints maps
 * each end point to the model, keeps one reference per position along the search direction and
 * sorts them along it. SlantwiseWidthRA keeps either all of them or only the two outermost. Create
 * then puts the first priority reference in front of the points and asks the document for the
 * dimension. CheckForStairsSituation uses IsInside to reject a point that lies within another face
 * of the cut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges
{
    public static class EdgeDimensions
    {
        /// <summary>
        /// The references of a slantwise cut along the search direction: the end points of its
        /// faces' edges, one per position.
        /// </summary>
        public static void SlantwiseWidthRA(out List<FaceAndReference> res, View view, Transform t, Element mainElement, Line line,
            List<Face> faces, XYZ searchDirection, XYZ dir, List<FaceAndReference> priority, bool total, string name)
        {
            res = EndPoints(faces, t, searchDirection);
            // With total set, only the points farthest back and farthest forward are kept. For
            // example, positions 0, 3 and 7 become 0 and 7. Two or fewer points stay as they are.
            if (total && res.Count > 2)
                res = new List<FaceAndReference> { res.First(), res.Last() };
        }

        /// <summary>Only the two outermost points over all the groups of faces.</summary>
        public static void SlantwiseWidthRATotal(out List<FaceAndReference> res, View view, Transform t, Element mainElement, Line line,
            List<Tuple<bool, List<Face>>> faces, XYZ searchDirection, XYZ dir, List<FaceAndReference> priority, bool total, string name)
        {
            // Groups flagged false are left out, and total is passed as true whatever the caller
            // gave.
            SlantwiseWidthRA(out res, view, t, mainElement, line, faces.Where(x => x.Item1).SelectMany(x => x.Item2).ToList(),
                searchDirection, dir, priority, true, name);
        }

        /// <summary>One dimension of the cut's points from the element's first extreme face.</summary>
        public static Dimension SlantwiseWidth(View view, Transform t, Element mainElement, Line line, List<Face> faces,
            XYZ searchDirection, XYZ dir, List<FaceAndReference> priority, DimensionType dt)
        {
            SlantwiseWidthRA(out var res, view, t, mainElement, line, faces, searchDirection, dir, priority, false, "");
            return Create(view, line, priority, res, dt);
        }

        public static Dimension SlantwiseWidthTotal(View view, Transform t, Element mainElement, Line line, List<Tuple<bool, List<Face>>> faces,
            XYZ searchDirection, XYZ dir, List<FaceAndReference> priority, DimensionType dt)
        {
            SlantwiseWidthRATotal(out var res, view, t, mainElement, line, faces, searchDirection, dir, priority, true, "");
            return Create(view, line, priority, res, dt);
        }

        private static List<FaceAndReference> EndPoints(List<Face> faces, Transform t, XYZ searchDirection)
        {
            // A null transform means the faces are already in model coordinates.
            var tr = t ?? Transform.Identity;
            var result = new List<FaceAndReference>();
            foreach (var face in faces.Where(f => f != null))
                foreach (EdgeArray loop in face.EdgeLoops)
                    foreach (Edge edge in loop)
                        for (int i = 0; i < 2; i++)
                        {
                            var p = tr.OfPoint(edge.AsCurve().GetEndPoint(i));
                            // Two points whose projections on searchDirection differ by less than
                            // 1e-6 count as one position. The first one met keeps its reference,
                            // so face and edge order decides which reference is used.
                            if (!result.Any(x => Math.Abs(x.Point.DotProduct(searchDirection) - p.DotProduct(searchDirection)) < 1e-6))
                                result.Add(new FaceAndReference(edge.AsCurve().GetEndPointReference(i), p));
                        }
            // The points are sorted ascending, so the first entry lies farthest back along the
            // search direction.
            return result.OrderBy(x => x.Point.DotProduct(searchDirection)).ToList();
        }

        private static Dimension Create(View view, Line line, List<FaceAndReference> priority, List<FaceAndReference> points, DimensionType dt)
        {
            // Without points or a priority reference, no dimension is made.
            if (points.Count == 0 || priority == null || priority.Count == 0)
                return null;
            var ra = new ReferenceArray();
            // Only the first priority entry is used, as the start of the dimension. It is followed
            // by the points in their sorted order.
            ra.Append(priority.First().Reference);
            points.ForEach(x => ra.Append(x.Reference));
            // When dt is null, the overload without a type gives the document's default dimension
            // type.
            return dt == null ? view.Document.Create.NewDimension(view, line, ra) : view.Document.Create.NewDimension(view, line, ra, dt);
        }

        /// <summary>
        /// Whether an edge end point of a cut's face may be dimensioned: not when it lies inside
        /// another face of the cut (the inner corner of a stepped cut, hidden behind that face).
        /// Without a direction square to the dimension nothing is rejected.
        /// </summary>
        public static bool CheckForStairsSituation(bool vertical, XYZ point, List<Face> faces, Face face, Document doc,
            XYZ perpendicularDirToDimension, Transform transform, bool first, bool notHorizontalFaceIsPassed)
        {
            // Without a direction or a point, the point is accepted.
            if (perpendicularDirToDimension == null || point == null)
                return true;
            // The point's own face is skipped by identity. The point is tested as given, with no
            // transform applied.
            return !faces.Any(f => !ReferenceEquals(f, face) && IsInside(f, point));
        }

        private static bool IsInside(Face face, XYZ point)
        {
            var r = face.Project(point);
            // The point must lie on the face's surface; a failed projection counts as outside.
            if (r == null || r.Distance > 1e-6 || r.UVPoint == null)
                return false;
            var box = face.GetBoundingBox();
            const double eps = 1e-6;
            // The comparisons are strict and shrunk by eps, so a point on the border of the UV box
            // counts as outside. This keeps an end point that sits on the other face's outer edge.
            return r.UVPoint.U > box.Min.U + eps && r.UVPoint.U < box.Max.U - eps &&
                   r.UVPoint.V > box.Min.V + eps && r.UVPoint.V < box.Max.V - eps;
        }
    }
}
