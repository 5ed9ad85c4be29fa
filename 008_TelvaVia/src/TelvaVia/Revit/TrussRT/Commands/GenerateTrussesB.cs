/*
 * Runs the "GenerateTrussesB" action. It sets up a Core with the Revit application, message and
 * element set, calls Start, and returns the result Core reports.
 */
using System.Xml.Serialization;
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
using TelvaVia.Revit.FramingExtensions;
using Tallenex.Revit.Truss;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class GenerateTrussesB : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "GenerateTrussesB";
            // Start comes after every field above is set, because it is the call that runs the
            // action with those values.
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
