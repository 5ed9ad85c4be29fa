/*
 * Regenerates the document so that element geometry and values reflect earlier changes.
 */
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class DocumentRefreshUtils
    {
        public static void RegenerateDocument(Document document)
        {
            document.Regenerate();
        }
    }
}
