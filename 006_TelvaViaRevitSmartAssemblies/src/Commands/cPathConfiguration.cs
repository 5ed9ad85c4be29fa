/*
 * Ribbon command that sets Core's static application and transaction group name, then has a new
 * Core run the action "cPathConfiguration".
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cPathConfiguration : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			// Execute and the interface's Start lead to the same work, so either entry behaves
			// alike.
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}
		public Result Start(UIApplication UiApp)
		{
			Core.Core core = new Core.Core();
			// Setting the static uiApp here replaces whatever an earlier command left, and this is
			// why every command sets it anew.
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = UiApp;
			core.action = nameof(cPathConfiguration);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cPathConfiguration");
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
