/*
 * Delegates to Core under the action name "cOpenAssInstanceConfig" with no parameter. The Result
 * Core reports is handed straight back to Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cOpenAssInstanceConfig : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			// The ref message is never written, so Revit gets no failure text from this command.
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
			// Core receives the class name as its action, so this string and Core's list of known
			// actions must agree.
			core.action = nameof(cOpenAssInstanceConfig);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cOpenAssInstanceConfig");
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
