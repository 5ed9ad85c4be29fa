/*
 * Revit command that runs the cOpenAssemblySheetView action in Core. Here Start writes Core's
 * static uiApp and TransactionGroupName before it constructs the Core instance. It then sets the
 * action key and an empty parameter, runs Core, and returns its Result.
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
    public class cOpenAssemblySheetView : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Returns true for any selection, so the command is never disabled.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication uiApp)
        {
            Core.Core.uiApp = uiApp;
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cOpenAssemblySheetView");
            Core.Core cs = new Core.Core();
            cs.action = "cOpenAssemblySheetView";
            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }
}
