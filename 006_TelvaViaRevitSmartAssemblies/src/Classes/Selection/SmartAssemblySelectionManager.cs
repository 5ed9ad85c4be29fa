/*
 * Returns the assemblies a command should act on. The current selection is filtered through the
 * selection filter from the service locator. If that yields nothing and prompting is allowed, the
 * user picks one element with the same filter. The returned list is never null: it is empty when
 * nothing is chosen or when anything throws.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using TelvaVia.ElementUtils;
using Tallenex.Mui;

namespace TelvaVia.Revit.SmartAssemblies.Classes.Selection
{
    public static class SmartAssemblySelectionManager
    {
        public static List<AssemblyInstance> GetSelectedOrPrompt(UIDocument uiDoc, string message = "", bool promt = true, bool clearSelection = true)
        {
            List<AssemblyInstance> assemblyInstanceList = new List<AssemblyInstance>();
            try
            {
                // A null, empty or blank message falls back to the localized default prompt, so
                // callers may pass the empty default.
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = Localization.GetString("messageSlectAssemblyToUpdate");
                }

                ISelectionFilter selFilter = Revit.FramingExtensions4D.Forms.SmartAssemblies.CompositionRoot.SmartAssembliesServiceLocator.GetCreateAssembliesSelectionFilter();
                List<Element> selElemList = SelectionUtils.GetElementsFromSelection(uiDoc, selFilter);
                if (selElemList != null && selElemList.Count > 0)
                {
                    // Every filtered element is cast to AssemblyInstance; an element of another
                    // type makes Cast throw, and the catch returns the list still empty.
                    assemblyInstanceList = selElemList.Cast<AssemblyInstance>().ToList();
                }
                else if (promt)
                {
                    Element element = SelectionUtils.PromptUserToSelectInModel(uiDoc, ObjectType.Element, selFilter,
                        message, clearSelection);

                    if (element != null)
                    {
                        assemblyInstanceList.Add(element as AssemblyInstance);
                    }
                }
            }
            catch
            {
            }

            return assemblyInstanceList;
        }
    }
}
