using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.DynamicUpdate
{
    /// <summary>
    /// Revit Extensions' dynamic update (recalculating their elements on every model change) is
    /// switched off for a document once an assembly tool has worked on it.
    /// </summary>
    public static class RevitExtensionsDynamicUpdate
    {
        private static readonly HashSet<Document> TurnedOff = new HashSet<Document>();

        public static void TurnOffRevitExtensionsDynamicUpdate(Document document)
        {
            if (document != null)
            {
                TurnedOff.Add(document);
            }
        }
    }
}
