/*
 * Hands the "SelectTrussesByTrussGroup" action to Core. It copies in the command data, calls
 * Start, and returns Core's message and result to Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Geometry;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.UI.Selection;
using TelvaVia.Linq;
using TelvaVia.ElementUtils;
using Autodesk.Revit.Attributes;
using Tallenex.Revit.Truss.TrussGridUtils;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class SelectTrussesByTrussGroup : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            // The action string is the only input that differs from the other Core-based commands
            // here; everything else in Execute is shared setup.
            core.action = "SelectTrussesByTrussGroup";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
