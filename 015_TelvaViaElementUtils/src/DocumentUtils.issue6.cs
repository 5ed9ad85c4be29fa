using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class DocumentUtils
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
    }
}
