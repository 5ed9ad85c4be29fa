/*
 * Revit command that runs the cOpenDimensioningPlane action through Core. Execute passes the
 * UIApplication to Start. Start stores it in Core's static uiApp, sets the static group name from
 * the localized cOpenDimensioningPlane string, and runs a new Core with that action key and no
 * parameter, returning the Result it leaves.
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
    public class cOpenDimensioningPlane : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
           return Start(commandData.Application);
        }

        /// <summary>
        /// Always enabled.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication uiApp)
        {
            Core.Core cct = new Core.Core();

            Core.Core.uiApp = uiApp;

            cct.action = "cOpenDimensioningPlane";
            Core.Core.TransactionGroupName = Mui.Localization.GetString("cOpenDimensioningPlane");
            cct.actionParam = "";
            cct.Start();
            return cct.Result;

        }
    }
}
