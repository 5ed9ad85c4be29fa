/*
 * Opens the e-help link through HttpLinkLauncher. It prefers the component's EHelpUrl parameter
 * and falls back to a fixed address when that parameter is null.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Tallenex.Gui.Controls;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.ReadOnly)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class EHelpWeb : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                HttpLinkLauncher.OpenLink(CurrentComponent.Component.Parameters.GetValue("EHelpUrl"));
            }
            else
            {
                // This fallback is not the same address as the one in About.GetHelpURL; the
                // command returns Succeeded either way.
                HttpLinkLauncher.OpenLink("http://www.vendor.example/products/bim-solutions/wood-framing-trussrt/e-help");
            }
            return Result.Succeeded;
        }
    }
}
