/*
 * Revit command that sends the cChangeWDCTo action to the shared Core engine. Start must set the
 * static uiApp and TransactionGroupName before Core.Start runs. Because both fields are static,
 * they would otherwise still hold the values left by whichever command ran last. The group name is
 * the localized string keyed by the action name.
 */
using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.SmartAssemblies.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cChangeWDCTo : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
          return Start(commandData.Application);
        }

        /// <summary>
        /// Enabled regardless of selection.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cct = new Core.Core();

            Core.Core.uiApp = UiApp;

            cct.action = "cChangeWDCTo";
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cChangeWDCTo");
            cct.actionParam = "";
            cct.Start();
            return cct.Result;
        }
    }
}
