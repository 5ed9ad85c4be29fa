/*
 * Makes the first sheet view of an assembly the active view, then zooms that view to its sheet.
 * PromptToOpenAssemblySheetView gets the assembly from SmartAssemblySelectionManager and its
 * sheets from AssemblyUtils. GetUIView then finds the open UIView that ZoomToSheet is given, and a
 * sheet has such a view only once it has been made active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using TelvaVia.ElementUtils;
using TelvaVia.Revit.SmartAssemblies.Classes.Selection;
using TelvaVia.Revit.SmartAssemblies.Migrate2014;
using Tallenex.Mui;

namespace TelvaVia.Revit.SmartAssemblies.Classes
{
    public class OpenAssemblySheetView
    {
        public static Autodesk.Revit.UI.Result PromptToOpenAssemblySheetView(UIDocument uiDoc)
        {
            // Any exception from selection, activation or zooming is caught and dropped, so Revit
            // is told Succeeded whether or not a sheet opened.
            try
            {
                // The two true arguments prompt the user when nothing suitable is preselected and
                // clear the selection; only the first assembly is used, so with three preselected
                // the other two are ignored.
                AssemblyInstance assemblyInstance = SmartAssemblySelectionManager.GetSelectedOrPrompt(uiDoc, Localization.GetString("messageSelectAssembly"), true, true)
                    .FirstOrDefault();

                if (assemblyInstance != null)
                {
                    List<ViewSheet> viewSheetList = AssemblyUtils.GetAssemblySheets(assemblyInstance);
                    // An assembly with no sheets gives null here and leads to the warning instead
                    // of a view switch.
                    ViewSheet currentSheetView = viewSheetList.FirstOrDefault();
                    if (currentSheetView != null)
                    {
                        // The sheet is activated before GetUIView runs, because a sheet that was
                        // never opened has no entry in GetOpenUIViews.
                        uiDoc.ActiveView = currentSheetView;
                        uiDoc.RefreshActiveView();

                        ZoomToSheet.ZoomViewToSheet(viewSheetList[0], GetUIView(uiDoc, currentSheetView));
                    }
                    else
                    {
                        Revit.Extentions.Utilities.MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectedAssemblyHasNoSheetViews"),
                            MessageBoxIcon.Warning, true, false);
                    }
                }
            }
            catch
            {
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }


        public static UIView GetUIView(UIDocument uiDoc, ViewSheet sheetView)
        {
            // Views are matched by element id; the result is null when the sheet is not among the
            // open views.
            return uiDoc.GetOpenUIViews().FirstOrDefault(uv => uv.ViewId.Equals(sheetView.Id));
        }
    }
}
