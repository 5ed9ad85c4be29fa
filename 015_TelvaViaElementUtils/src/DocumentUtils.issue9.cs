using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class DocumentUtils
    {
        /// <summary>Deletes the element from its own document.</summary>
        public static void DeleteElement(Element element)
        {
            if (element != null && element.IsValidObject)
                element.Document.Delete(element.Id);
        }
    }
}
