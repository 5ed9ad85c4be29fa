/*
 * Revit command for the truss volume calculation. Execute creates a Core, copies the command
 * inputs into it, sets the action to "CalculateTrussVolume" and starts it. It then returns Core's
 * result and message.
 */
using System.Xml.Serialization;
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
    public class CalculateTrussVolume : IExternalCommand
    {
        /// <summary>
        /// Revit calls this once per run of the command; message and elements are Revit's channels
        /// for reporting a failure.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "CalculateTrussVolume";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
