using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// Something a dimension can measure to: a face of an element's geometry (with the transform
    /// of that geometry into the model), an edge reference with its extreme point, a curve, or a
    /// bare point with its reference. The face is kept in its geometry's own coordinates; the
    /// transform T maps it to the model.
    /// </summary>
    public class FaceAndReference
    {
        public FaceAndReference(Face face, Transform t)
        {
            Face = face;
            T = t;
            Reference = face?.Reference;
        }

        public FaceAndReference(Reference reference, PointAndItem edge, Transform t = null)
        {
            Reference = reference;
            Edge = edge;
            T = t;
        }

        public FaceAndReference(Reference reference, XYZ point)
        {
            Reference = reference;
            Point = point;
        }

        public Face Face { get; set; }
        public Reference Reference { get; set; }
        public Transform T { get; set; }
        /// <summary>Edge (and its extreme point) standing for a face that was not found.</summary>
        public PointAndItem Edge { get; set; }
        /// <summary>Curve element (a detail or model line) measured to.</summary>
        public CurveElement C { get; set; }
        /// <summary>Point in the model measured to.</summary>
        public XYZ Point { get; set; }
        public string EdgeJoinStableRepresentation { get; set; }

        private Transform Tr => T ?? Transform.Identity;

        /// <summary>
        /// Model-space origin: the planar face's origin, else the point, else the edge's point.
        /// </summary>
        public XYZ GetOrigin()
        {
            if (Face is PlanarFace pf)
                return Tr.OfPoint(pf.Origin);
            if (Face != null)
                return Tr.OfPoint(Face.Evaluate(new UV(0.5, 0.5)));
            if (Point != null)
                return Point;
            return Edge?.Point;
        }

        /// <summary>
        /// Model-space normal of the face; null for a non-face entry.
        /// </summary>
        public XYZ GetNormal()
        {
            if (Face is PlanarFace pf)
                return Tr.OfVector(pf.FaceNormal);
            if (Face != null)
                return Tr.OfVector(Face.ComputeNormal(new UV(0.5, 0.5)));
            return null;
        }

        /// <summary>
        /// The plane of the face in the model.
        /// </summary>
        public Plane GetPlane()
        {
            return Plane.CreateByNormalAndOrigin(GetNormal(), GetOrigin());
        }

        /// <summary>
        /// Model-space points at the corners of the face's UV box.
        /// </summary>
        public void GetFaceMinMax(out XYZ min, out XYZ max)
        {
            FacesUtilities.GetFaceMinMax(this, out min, out max);
            if (min != null) min = Tr.OfPoint(min);
            if (max != null) max = Tr.OfPoint(max);
        }

        /// <summary>
        /// Same face: the references have the same stable representation in doc.
        /// </summary>
        public bool IsEqualTo(Face face, Document doc)
        {
            if (face == null || Reference == null || face.Reference == null)
                return ReferenceEquals(Face, face) && face != null;
            if (ReferenceEquals(Face, face))
                return true;
            return Reference.ConvertToStableRepresentation(doc) == face.Reference.ConvertToStableRepresentation(doc);
        }

        public bool IsEqualTo(FaceAndReference other, Document doc)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.Face != null)
                return IsEqualTo(other.Face, doc);
            return Reference != null && other.Reference != null &&
                   Reference.ConvertToStableRepresentation(doc) == other.Reference.ConvertToStableRepresentation(doc);
        }

        /// <summary>The edge a search entered this (begin) face through.</summary>
        public PointAndItem Edge0 { get; set; }

        /// <summary>Normal of the face in its own geometry, before T.</summary>
        public XYZ GetNormalNotTransformed()
        {
            if (Face is PlanarFace pf)
                return pf.FaceNormal;
            return Face?.ComputeNormal(new UV(0.5, 0.5));
        }

        /// <summary>
        /// The same face, reached across edges of the same edge loop of it (a face with an inner
        /// loop is met once from its outer edges and once from the inner ones). When either joining
        /// edge is unknown, the faces count as equal.
        /// </summary>
        public bool FacesAreEqualIsTheirJoiningEdgesOnSameLoop(Faces.JoinedFaceInfo other, Document doc)
        {
            if (other?.JoinedFace == null || !IsEqualTo(other.JoinedFace, doc))
                return false;
            int mine = LoopIndexOf(EdgeJoinStableRepresentation, doc);
            int theirs = LoopIndexOf(other.JoinedFace.EdgeJoinStableRepresentation, doc);
            return mine < 0 || theirs < 0 || mine == theirs;
        }

        private int LoopIndexOf(string edgeStableRepresentation, Document doc)
        {
            if (string.IsNullOrEmpty(edgeStableRepresentation) || Face == null)
                return -1;
            for (int i = 0; i < Face.EdgeLoops.Size; i++)
            {
                foreach (Edge e in Face.EdgeLoops.get_Item(i))
                {
                    if (e.Reference?.ConvertToStableRepresentation(doc) == edgeStableRepresentation)
                        return i;
                }
            }
            return -1;
        }
    }
}
