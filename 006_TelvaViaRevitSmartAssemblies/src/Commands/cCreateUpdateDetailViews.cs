/*
 * Revit command that runs the cCreateUpdateDetailViews action in Core. The action key and the
 * localization key for the transaction group name are the same string, so they have to be changed
 * together. Start refreshes Core's static UI application, runs a new Core instance with no action
 * parameter, and returns the Result it sets.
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
    class cCreateUpdateDetailViews : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            return Start(commandData.Application);
        }

        /// <summary>
        /// Available for any selection, including an empty one.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        public Result Start(UIApplication uiApp)
        {
            Core.Core cs = new Core.Core();

            Core.Core.uiApp = uiApp;

            cs.action = "cCreateUpdateDetailViews";
            Core.Core.TransactionGroupName = Localization.GetString("cCreateUpdateDetailViews");

            cs.actionParam = "";
            cs.Start();
            return cs.Result;
        }
    }

}
