/*
 * Starts Core with the action "cLoadAnnotationSymbols" and passes Revit's UIApplication through
 * Core's static uiApp field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cLoadAnnotationSymbols : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// Returning true replaces Revit's default availability check for this button.
			return true;
		}
		public Result Start(UIApplication UiApp)
		{
			Core.Core core = new Core.Core();
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = UiApp;
			core.action = nameof(cLoadAnnotationSymbols);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cLoadAnnotationSymbols");
			core.actionParam = "";
			// By this point the static uiApp, the group name, the action and the empty parameter
			// are all set, and Start relies on them.
			core.Start();
			return core.Result;
		}
	}
}
