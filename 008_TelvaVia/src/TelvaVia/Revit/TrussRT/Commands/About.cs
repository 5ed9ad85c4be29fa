/*
 * Shows the Truss+ about dialog. It resets the thread culture, sets the UI language, and stores
 * the help address in the application domain. It then passes package, component and description
 * data to Manager.ShowAboutInfo. GetHelpURL supplies the help address from a component parameter
 * or a fixed fallback.
 */
using System;
using TelvaVia.Revit.Extentions.Licencing;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Tallenex.Mui.Utils;
using Ac.Products.Licence;
using Tallenex.Mui;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.TrussRT.Commands
{
    /// <summary>
    /// In read-only transaction mode the command only shows information and cannot change the
    /// model.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class About : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Culture.ResetCurrentCultureToOriginal();
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            string appDescription = "Truss+ application for Revit� Architecture and Revit� Structure provides a set of powerful tools for roof wood framing.";

            // Stored under a named key so that other code in the same application domain can read
            // it with GetData.
            System.AppDomain.CurrentDomain.SetData("PelreLiaRevitBidExtentionsC59.HelpURL", GetHelpURL());

            Manager.ShowAboutInfo(CurrentPackage.InstalledPackage, CurrentPackage.Package,
                CurrentComponentId.Id, appDescription, LicencingManager.ShowLicButton);

            return Result.Succeeded;
        }

        public static string GetHelpURL()
        {
            string url;
            // Any non-null value is used, even an empty one; only null falls back to the fixed
            // address.
            if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                url = CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
            }
            else
            {
                url = "http://www.helpsite.example/truss-plus/e-help-1101-100415/";
            }
            return url;
        }
    }
}
