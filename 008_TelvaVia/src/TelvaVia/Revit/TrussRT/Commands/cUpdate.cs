/*
 * Opens the update page through HttpLinkLauncher. It uses the component's UpdateUrl parameter when
 * that is not null and the static UpdateUrl field otherwise, and always returns Succeeded.
 */
using TelvaVia.Revit.Extentions.Licencing;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Tallenex.Gui.Controls;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class cUpdate : IExternalCommand
    {
        /// <summary>
        /// Public and not readonly, so other code may replace this fallback address before the
        /// command runs.
        /// </summary>
        public static string UpdateUrl = "http://t4r.vendor.example/Truss-RT-download-page-0001/";
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
            {
                HttpLinkLauncher.OpenLink(CurrentComponent.Component.Parameters.GetValue("UpdateUrl"));
            }
            else
            {
                HttpLinkLauncher.OpenLink(UpdateUrl);
            }
            return Result.Succeeded;
        }
    }
}
