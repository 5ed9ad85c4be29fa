/*
 * Hands control to Core with the action "cSetCurrentWorkshopConfigByAssembly". Only the
 * UIApplication from Revit reaches Core; the selected elements Revit passes in are not forwarded.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class cSetCurrentWorkshopConfigByAssembly : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// Enabled at all times; any check for a chosen assembly would have to happen inside
			// Core's action.
			return true;
		}
		public Result Start(UIApplication UiApp)
		{
			Core.Core core = new Core.Core();
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = UiApp;
			core.action = nameof(cSetCurrentWorkshopConfigByAssembly);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cSetCurrentWorkshopConfigByAssembly");
			// actionParam is always the empty string for this command, so the action name alone
			// selects the behaviour.
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
