/*
 * Runs the "DeleteTrussesByGrid" action by handing the command data to Core. It returns Core's
 * message and result unchanged.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Geometry;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.UI.Selection;
using TelvaVia.Linq;
using System.Windows.Controls;
using TelvaVia.ElementUtils;
using Autodesk.Revit.Attributes;

namespace TelvaVia.Revit.TrussRT.Commands
{
    /// <summary>
    /// Manual transaction mode is needed for a command that may change the model; Revit leaves the
    /// transaction to the command code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class DeleteTrussesByGrid : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "DeleteTrussesByGrid";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
