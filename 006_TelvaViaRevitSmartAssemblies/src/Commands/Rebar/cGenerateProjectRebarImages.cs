/*
 * Writes Core's shared context, names the action after this class, lets Core.Start run it, and
 * passes Core's Result back to Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands.Rebar
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class cGenerateProjectRebarImages : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			// ExternalCommandData is reduced to its UIApplication; message and elements are left
			// untouched.
			return Start(commandData.Application);
		}
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}
		public Result Start(UIApplication uiApp)
		{
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = uiApp;
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cGenerateProjectRebarImages");
			var core = new Core.Core();
			// nameof gives the class name, so renaming the class changes the action string Core
			// receives while the localization key above stays the old literal.
			core.action = nameof(cGenerateProjectRebarImages);
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
