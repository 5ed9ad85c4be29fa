using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class TransformationUtils
    {
        /// <summary>Moves the element by the vector; with regenerate, the document is regenerated after.</summary>
        public static void MoveElement(Element element, XYZ translation, bool regenerate)
        {
            if (element == null || translation == null || translation.IsZeroLength())
                return;
            ElementTransformUtils.MoveElement(element.Document, element.Id, translation);
            if (regenerate)
                element.Document.Regenerate();
        }
    }
}
