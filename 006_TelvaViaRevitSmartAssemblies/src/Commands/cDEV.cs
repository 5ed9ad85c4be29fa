/*
 * Revit command that runs Core's cDEV action. Its transaction group is labelled with the localized
 * cDimensionRebarTST string, so its undo entry reads the same as that of the cDimensionRebarTST
 * command. Like the other Core-based commands, it refreshes Core's static uiApp before starting
 * and returns Core's Result.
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
    public class cDEV : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Always available.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = UiApp;

            cs.action = "cDEV";
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cDimensionRebarTST");

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }

}
