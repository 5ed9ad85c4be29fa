using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class FaceUtils
    {
        /// <summary>
        /// Planar faces whose normal, mapped by t, is searchDirection or its opposite.
        /// </summary>
        public static List<PlanarFace> FindPlannarFacesByDirection(Document doc, ref XYZ searchDirection, Transform t, List<Face> faces)
        {
            var dir = searchDirection;
            var tr = t ?? Transform.Identity;
            return faces.OfType<PlanarFace>()
                .Where(f => VectorUtils.IsVectorsEqualAnySide(tr.OfVector(f.FaceNormal), dir))
                .ToList();
        }

        /// <summary>
        /// All edges of the faces, each once.
        /// </summary>
        public static List<Edge> GetEdges(List<Face> faces)
        {
            var result = new List<Edge>();
            foreach (var f in faces)
                foreach (var e in GetEdges(f))
                    if (!result.Contains(e))
                        result.Add(e);
            return result;
        }

        public static List<Edge> GetEdges(Face face)
        {
            return face.EdgeLoops.Cast<EdgeArray>().SelectMany(l => l.Cast<Edge>()).ToList();
        }

        /// <summary>
        /// The middle of the face's UV box, mapped by t when given.
        /// </summary>
        public static XYZ GetFaceCenter(this Face face, Transform t = null)
        {
            var bb = face.GetBoundingBox();
            var p = face.Evaluate(new UV((bb.Min.U + bb.Max.U) / 2, (bb.Min.V + bb.Max.V) / 2));
            return t == null ? p : t.OfPoint(p);
        }

        /// <summary>
        /// The faces of a solid.
        /// </summary>
        public static List<Face> GetSolidFaces(this Solid solid)
        {
            return solid.Faces.Cast<Face>().ToList();
        }
    }
}
