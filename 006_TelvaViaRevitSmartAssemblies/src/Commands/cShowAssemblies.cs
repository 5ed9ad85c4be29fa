/*
 * Runs Core with the action "cShowAssemblies" after writing the two static context fields. The
 * command returns Core's Result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class cShowAssemblies : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			// Revit's ExternalCommandData only supplies the UIApplication used by Start.
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}
		public Result Start(UIApplication uiApp)
		{
			Core.Core core = new Core.Core();
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = uiApp;
			// The action value equals the class name, so with nameof a rename changes it at
			// compile time without any string edit.
			core.action = nameof(cShowAssemblies);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cShowAssemblies");
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
