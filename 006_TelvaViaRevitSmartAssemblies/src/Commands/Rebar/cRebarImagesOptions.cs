/*
 * Routes this ribbon button through Core in a fixed order. The static context is set first, then
 * the action name and an empty parameter go on a new Core, and Start runs last.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands.Rebar
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class cRebarImagesOptions : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			// Execute and Start both return whatever Result Core holds after Start.
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}
		public Result Start(UIApplication uiApp)
		{
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = uiApp;
			// The resource key is a string literal, so it has to keep matching the resource entry
			// even if the class is renamed.
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cRebarImagesOptions");
			var core = new Core.Core();
			core.action = nameof(cRebarImagesOptions);
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
