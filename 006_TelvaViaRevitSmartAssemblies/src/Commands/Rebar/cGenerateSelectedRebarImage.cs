/*
 * Runs Core with the action "cGenerateSelectedRebarImage" and an empty parameter. The command adds
 * nothing beyond setting Core's shared context and returning its Result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands.Rebar
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class cGenerateSelectedRebarImage : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// No check is made here: the command is offered in every context in which Revit asks.
			return true;
		}
		public Result Start(UIApplication uiApp)
		{
			// uiApp and TransactionGroupName live on Core statically and must be set before
			// core.Start; the instance carries only action and actionParam.
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = uiApp;
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cGenerateSelectedRebarImage");
			var core = new Core.Core();
			core.action = nameof(cGenerateSelectedRebarImage);
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
