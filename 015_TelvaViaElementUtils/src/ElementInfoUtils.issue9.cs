using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ElementInfoUtils
    {
        /// <summary>
        /// The material of a face, null when it has none.
        /// </summary>
        public static Material GetFaceMaterial(Document doc, Face face)
        {
            if (face == null || face.MaterialElementId == ElementId.InvalidElementId)
                return null;
            return doc.GetElement(face.MaterialElementId) as Material;
        }
    }
}
