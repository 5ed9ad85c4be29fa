using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.ElementUtils
{
    public static class SelectionUtils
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

        /// <summary>
        /// The elements selected in the document, in selection order; ids no longer in the model are skipped.
        /// </summary>
        public static List<Element> GetSelectionElements(this UIDocument uiDoc)
        {
            return uiDoc.Selection.GetElementIds().Select(id => uiDoc.Document.GetElement(id)).Where(e => e != null).ToList();
        }

        /// <summary>Leaves nothing selected in the document's view.</summary>
        public static void ClearSelection(UIDocument uiDoc)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId>());
        }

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
