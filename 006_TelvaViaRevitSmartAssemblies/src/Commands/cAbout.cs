/*
 * Shows the product's About dialog from a Revit command. Revit calls Execute, which passes the
 * UIApplication to Start. Start first sets up the app domain with the interface language, the
 * product and sub-product resource strings and the help address from cEHelp.GetHelpURL. It then
 * resets the thread culture and sets the interface language before it reads the localized about
 * text, so that text comes out in the language just chosen.
 */
using Tallenex.Mui;
using Tallenex.Mui.Utils;
using Ac.Products.Licence;

using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.SmartAssemblies.Classes;
using TelvaVia.Revit.Extentions.Licencing;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Utilities.AppDomainUtils;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


using Ac.AppApi.Controllers.Interfaces;

using TelvaVia.Revit.SmartAssemblies.Properties;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cAbout : IExternalCommand,ISmartRevitAppWithResult
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            ConfigAppDomain.InitAppDomain(Mui.Localization.Language, Properties.Resources.ApplicationData_ProductC59, Properties.Resources.ApplicationData_SubProductC59, cEHelp.GetHelpURL());

            Culture.ResetCurrentCultureToOriginal();
            Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");

            string message;


            message = Mui.Localization.GetString("cAboutText");

            Manager.ShowAboutInfo(CurrentPackage.InstalledPackage, CurrentPackage.Package, CurrentComponentId.Id, message, LicencingManager.ShowLicButton);

            // Succeeded is returned whatever happened in the dialog.
            return Result.Succeeded;
        }
    }
  }
