/*
 * Revit command that runs the cDimensionRebarTST action through Core. The same key names both the
 * action and the localized transaction group label, and cDEV uses this label for its own group
 * too. Execute only forwards to Start, which returns whatever Result Core sets after running.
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
    public class cDimensionRebarTST : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Enabled for every selection, including none.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = UiApp;

            cs.action = "cDimensionRebarTST";
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cDimensionRebarTST");

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }

}
