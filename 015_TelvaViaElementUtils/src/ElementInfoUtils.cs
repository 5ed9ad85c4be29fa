using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class ElementInfoUtils
    {
        /// <summary>
        /// "Family: Type" of an element (of the element itself when it is a type); an element without
        /// a type gives its category and name. With withId the element id follows in brackets.
        /// </summary>
        public static string GetFamilyAndTypeName(this Element el, bool withId)
        {
            if (el == null)
                return "";
            ElementType type = el as ElementType ?? el.Document?.GetElement(el.GetTypeId()) as ElementType;
            string name;
            if (type != null)
                name = (type.FamilyName == "" ? "" : type.FamilyName + ": ") + type.Name;
            else
                name = (el.Category == null ? "" : el.Category.Name + ": ") + el.Name;
            return withId ? name + " [" + el.Id + "]" : name;
        }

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
