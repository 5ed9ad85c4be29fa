using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils
{
    public static partial class SelectionUtils
    {
        /// <summary>
        /// The selected elements the filter allows; when there are none, the user picks elements
        /// (an empty list when the pick is cancelled).
        /// </summary>
        public static List<Element> GetSelectedElementsOrPrompt(UIDocument uiDoc, ISelectionFilter filter, string prompt)
        {
            var selected = uiDoc.Selection.GetElementIds()
                .Select(uiDoc.Document.GetElement)
                .Where(e => e != null && (filter == null || filter.AllowElement(e)))
                .ToList();
            if (selected.Count > 0)
                return selected;
            try
            {
                return uiDoc.Selection.PickObjects(ObjectType.Element, filter, prompt)
                    .Select(r => uiDoc.Document.GetElement(r))
                    .Where(e => e != null)
                    .ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return new List<Element>();
            }
        }
    }
}
