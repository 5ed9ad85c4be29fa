using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    /// <summary>
    /// A face together with the transform that takes it into model coordinates (identity for a
    /// face of an element that is not nested).
    /// </summary>
    public class FaceAndTransfom
    {
        public FaceAndTransfom(Face face, Transform transform)
        {
            Face = face;
            Transform = transform ?? Transform.Identity;
        }

        public Face Face { get; }
        public Transform Transform { get; }

        /// <summary>The face's normal at its centre, turned into model coordinates.</summary>
        public XYZ GetNormal()
        {
            BoundingBoxUV box = Face.GetBoundingBox();
            UV centre = new UV((box.Min.U + box.Max.U) / 2, (box.Min.V + box.Max.V) / 2);
            return Transform.OfVector(Face.ComputeNormal(centre)).Normalize();
        }
    }
}
