using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class DocumentUtils
    {
        /// <summary>
        /// Deletes the element from the document (with what is hosted by or nested in it); an element that is
        /// null or already gone is left alone.
        /// </summary>
        public static void DeleteElement(this Document doc, Element element)
        {
            if (element != null && element.IsValidObject)
                doc.Delete(element.Id);
        }

        /// <summary>Deletes the element from its own document.</summary>
        public static void DeleteElement(Element element)
        {
            if (element != null && element.IsValidObject)
                element.Document.Delete(element.Id);
        }
    }
}
