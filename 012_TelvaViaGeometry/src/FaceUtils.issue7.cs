using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class FaceUtils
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
    }
}
