using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils
{
    public static partial class SelectionUtils
    {
        /// <summary>The selected elements the filter allows (all of them without a filter).</summary>
        public static List<Element> GetElementsFromSelection(UIDocument uiDoc, ISelectionFilter filter)
        {
            return uiDoc.Selection.GetElementIds()
                .Select(uiDoc.Document.GetElement)
                .Where(e => e != null && (filter == null || filter.AllowElement(e)))
                .ToList();
        }

        /// <summary>
        /// Lets the user pick one object the filter allows; null when the pick is cancelled. With
        /// clearSelection the selection is emptied first.
        /// </summary>
        public static Element PromptUserToSelectInModel(UIDocument uiDoc, ObjectType objectType, ISelectionFilter filter, string prompt, bool clearSelection)
        {
            if (clearSelection)
            {
                ClearSelection(uiDoc);
            }
            try
            {
                Reference reference = uiDoc.Selection.PickObject(objectType, filter, prompt);
                return uiDoc.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }
    }
}
