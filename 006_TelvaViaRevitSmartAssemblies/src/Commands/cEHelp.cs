/*
 * Opens the product's online help and supplies the help address to other code, such as cAbout when
 * it sets up the app domain. Start opens the address from GetHelpURL through HttpLinkLauncher and
 * always reports success.
 */
using Tallenex.Gui.Controls;

using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.SmartAssemblies.Classes;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Utilities.AppDomainUtils;


using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;



using Ac.AppApi.Controllers.Interfaces;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cEHelp : IExternalCommand, ISmartRevitAppWithResult
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Chooses the address in three steps: the app domain's configured help address if it is
        /// not blank, otherwise the component's EHelpUrl parameter if it is not null, otherwise a
        /// built-in fallback address. An empty EHelpUrl value passes the null check and is returned
        /// as it is.
        /// </summary>
        public  static string GetHelpURL()
        {
            if (!string.IsNullOrWhiteSpace(ConfigAppDomain.GetHelpAdress(CurrentComponent.Component)))
            {
                return ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
            }

            else if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                return CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
            }

            else
            {
                return "http://www.vendor-help.example/products/bim-solutions/smart-assemblies/e-help";
            }
        }

        public Result Start(UIApplication UiApp)
        {
            HttpLinkLauncher.OpenLink(GetHelpURL());
            return Result.Succeeded;
        }
    }
}
