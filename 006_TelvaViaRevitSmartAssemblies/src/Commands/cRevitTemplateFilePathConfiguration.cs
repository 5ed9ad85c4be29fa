/*
 * Sends the action "cRevitTemplateFilePathConfiguration" to Core after filling Core's static
 * context. The result of Core.Start becomes the result of the Revit command.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	/// <summary>
	/// Regeneration and transaction are both manual, so Revit leaves transaction handling to the
	/// code Core runs.
	/// </summary>
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cRevitTemplateFilePathConfiguration : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}
		public Result Start(UIApplication UiApp)
		{
			Core.Core core = new Core.Core();
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = UiApp;
			core.action = nameof(cRevitTemplateFilePathConfiguration);
			// The localized string names the transaction group for this run, and the key is
			// written out, not taken from nameof.
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cRevitTemplateFilePathConfiguration");
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
