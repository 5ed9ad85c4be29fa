/*
 * Revit command that runs Core's cModifyByInstance action. It implements only IExternalCommand, so
 * it has no availability check of its own. Start sets Core's static UI application and the
 * localized transaction group name, then starts a new Core and returns its Result.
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
    public class cModifyByInstance : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = UiApp;

            cs.action = "cModifyByInstance";
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cModifyByInstance");

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }
}
