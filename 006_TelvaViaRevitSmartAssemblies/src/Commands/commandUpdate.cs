/*
 * Opens an update link. The address is the component parameter "UpdateUrl" when that is present,
 * and otherwise the static UpdateUrl field. Core is not involved, and no transaction is opened.
 */
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	public class commandUpdate : IExternalCommand, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
	{
		/// <summary>
		/// Used only when the component has no UpdateUrl parameter; it is public and static, so
		/// other code can reassign it.
		/// </summary>
		public static string UpdateUrl = "http://downloads.vendor.example/Smart-Assemblies-download-page-001/";

		public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			return Start(commandData.Application);
		}

		public static string GetUpdateURL()
		{
			// Only null counts as absent, so an empty parameter value is returned rather than the
			// fallback.
			if (Classes.CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
			{
				return Classes.CurrentComponent.Component.Parameters.GetValue("UpdateUrl");
			}

			return UpdateUrl;
		}

		public Result Start(UIApplication UiApp)
		{
			Tallenex.Gui.Controls.HttpLinkLauncher.OpenLink(GetUpdateURL());
			// Succeeded is returned whatever the link launcher does.
			return Autodesk.Revit.UI.Result.Succeeded;
		}
	}
}
