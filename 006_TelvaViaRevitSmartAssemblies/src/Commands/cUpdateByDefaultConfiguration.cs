/*
 * Runs Core's "cUpdateByDefaultConfiguration" action and returns Core's Result. The class
 * implements only IExternalCommand, so Revit applies its default availability.
 */
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual), Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class cUpdateByDefaultConfiguration : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}
		/// <summary>
		/// Same sequence as the other commands: static context first, then the instance fields,
		/// then Start.
		/// </summary>
		public  Autodesk.Revit.UI.Result Start(UIApplication UiApp)
		{
			Core.Core core = new Core.Core();
			TelvaVia.Revit.SmartAssemblies.Core.Core.uiApp = UiApp;
			core.action = nameof(cUpdateByDefaultConfiguration);
			TelvaVia.Revit.SmartAssemblies.Core.Core.TransactionGroupName = Tallenex.Mui.Localization.GetString("cUpdateByDefaultConfiguration");
			core.actionParam = "";
			core.Start();
			return core.Result;
		}
	}
}
