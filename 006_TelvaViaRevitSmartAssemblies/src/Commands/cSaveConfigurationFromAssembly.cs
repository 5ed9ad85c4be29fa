/*
 * Revit command that runs Core's cSaveConfigurationFromAssembly action. Execute forwards to Start,
 * which takes both the action key and the localization key from the class name. Start then fills
 * Core's static UI application and group name and returns the Result of Core.Start.
 */
using Tallenex.Mui;
using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.SmartAssemblies.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cSaveConfigurationFromAssembly : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = UiApp;

            // Gives cSaveConfigurationFromAssembly, so renaming the class changes both keys with
            // it.
            string commandName = typeof(cSaveConfigurationFromAssembly).Name;
            cs.action = commandName;
            Core.Core.TransactionGroupName = Localization.GetString(commandName);

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }
}
