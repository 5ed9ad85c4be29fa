/*
 * Revit command that hands the "SelectTrussesByTruss" action to a new Core and starts it. It
 * returns Core's result and message without checking them.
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
    public class SelectTrussesByTruss : IExternalCommand
    {
        /// <summary>
        /// Message and element set are passed in before Start, and the message is read back after
        /// it; Revit uses both only on a Failed result.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "SelectTrussesByTruss";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
