/*
 * Thin Revit command that runs the "AutoCopyOnlyTwoTruss" action through Core. It passes in the
 * application, message and element set and returns whatever result Core reports.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Geometry;
using System.Windows;
using System.Windows.Interop;
using TelvaVia.Linq;
using TelvaVia.ElementUtils;
using Autodesk.Revit.Attributes;
using Tallenex.Revit.Truss.TrussGridUtils;


namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class AutoCopyOnlyTwoTruss : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "AutoCopyOnlyTwoTruss";
            core.Start();
            // Read after Start so that any text Core wrote goes back to Revit with the result.
            message = core.message;
            return core.Result;
        }
    }
}
