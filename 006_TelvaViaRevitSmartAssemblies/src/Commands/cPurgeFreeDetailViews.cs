/*
 * Revit command that runs the cPurgeFreeDetailViews action through Core. Start sets Core's static
 * uiApp and the group name localized by the action key. It then gives a new Core that key and an
 * empty parameter, runs it, and returns its Result.
 */
using Tallenex.Mui;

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
    public class cPurgeFreeDetailViews : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Returns true for any selection.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = UiApp;

            cs.action = "cPurgeFreeDetailViews";
            Core.Core.TransactionGroupName = Localization.GetString("cPurgeFreeDetailViews");

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }

}
