using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.ElementUtils
{
    public static partial class SelectionUtils
    {
        /// <summary>
        /// The elements selected in the document, in selection order; ids no longer in the model are skipped.
        /// </summary>
        public static List<Element> GetSelectionElements(this UIDocument uiDoc)
        {
            return uiDoc.Selection.GetElementIds().Select(id => uiDoc.Document.GetElement(id)).Where(e => e != null).ToList();
        }
    }
}
