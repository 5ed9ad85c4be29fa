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

        /// <summary>Gives the element the type with that id (the element stays the same object).</summary>
        public static void ChangeTypeId<T>(ref T element, ElementId typeId) where T : Element
        {
            if (element != null && typeId != null && typeId != ElementId.InvalidElementId)
                element.ChangeTypeId(typeId);
        }
    }
}
