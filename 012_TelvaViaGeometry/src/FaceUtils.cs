using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Geometry
{
    public static class FaceUtils
    {
        /// <summary>
        /// The face a picked reference points at, or null when the reference is not a face. The
        /// face is taken in model coordinates.
        /// </summary>
        public static FaceAndTransfom GetFaceFromReference(Reference reference, Document doc)
        {
            Element element = doc.GetElement(reference);
            Face face = element?.GetGeometryObjectFromReference(reference) as Face;
            if (face == null)
                return null;
            return new FaceAndTransfom(face, null);
        }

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

        public static List<PlanarFace> FindPlannarFacesByDirection(Document doc, List<Face> faces, XYZ searchDirection, Transform t)
        {
            return FindPlannarFacesByDirection(doc, ref searchDirection, t, faces);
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

        /// <summary>All faces of the element's solids; t is the transform of the instance geometry they came from (identity for the element's own).</summary>
        public static List<Face> GetFacesAll(Element element, out Transform t, bool includeNonVisibleObjects, bool computeReferences)
        {
            t = Transform.Identity;
            var faces = new List<Face>();
            GeometryElement geometry = element.get_Geometry(new Options { IncludeNonVisibleObjects = includeNonVisibleObjects, ComputeReferences = computeReferences });
            if (geometry == null)
                return faces;
            foreach (GeometryObject o in geometry)
            {
                if (o is Solid s)
                    faces.AddRange(s.Faces.Cast<Face>());
                else if (o is GeometryInstance gi)
                {
                    t = gi.Transform;
                    faces.AddRange(gi.GetSymbolGeometry().OfType<Solid>().SelectMany(x => x.Faces.Cast<Face>()));
                }
            }
            return faces;
        }

        /// <summary>
        /// The face (mapped by t) faces the direction: its normal leans to it, and, when a second
        /// direction is given, leans to it more than to that one (within 45 degrees in their plane).
        /// </summary>
        public static bool IsTopFace(this PlanarFace face, XYZ direction, XYZ viewDirection, XYZ otherDirection, Transform t)
        {
            XYZ n = (t ?? Transform.Identity).OfVector(face.FaceNormal);
            double along = n.DotProduct(direction.Normalize());
            if (along <= 1e-9)
                return false;
            return otherDirection == null || along > System.Math.Abs(n.DotProduct(otherDirection.Normalize())) + 1e-9;
        }

        /// <summary>The face's origin in its own geometry (a planar face's origin, else its middle).</summary>
        public static XYZ GetNotTransformedOrigin(this Face face)
        {
            return face is PlanarFace pf ? pf.Origin : face.Evaluate(new UV(0.5, 0.5));
        }

        /// <summary>The face's normal at the point of it nearest to the given point.</summary>
        public static XYZ GetNormal(this Face face, XYZ point)
        {
            UV uv = face.Project(point)?.UVPoint ?? new UV(0.5, 0.5);
            return face.ComputeNormal(uv);
        }
    }
}
