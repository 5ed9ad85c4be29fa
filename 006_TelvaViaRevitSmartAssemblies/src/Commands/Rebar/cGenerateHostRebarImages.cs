/*
 * Revit ribbon command that hands its work to the shared Core engine under the action key
 * "cGenerateHostRebarImages". Revit's Execute entry and the interface's Start entry end in the
 * same code.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands.Rebar
{
	/// <summary>
	/// With manual transaction mode Revit opens no transaction around the command, so any model
	/// change depends on Core opening its own.
	/// </summary>
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cGenerateHostRebarImages : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// Always true, so the button stays enabled whatever categories are selected.
			return true;
		}
		public Result Start(UIApplication uiApp)
		{
			// Both fields are static on Core and shared by every command, so each command writes
			// them again before Start.
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = uiApp;
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cGenerateHostRebarImages");
			Core.Core core = new Core.Core();
			core.action = nameof(cGenerateHostRebarImages);
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
