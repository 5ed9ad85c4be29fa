/*
 * Entry point for the "CutTrussEndsB" action. It builds a Core from the command data, runs it with
 * Start and reports Core's result and message to Revit.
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
using TelvaVia.Revit.FramingExtensions;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class CutTrussEndsB : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "CutTrussEndsB";
            core.Start();
            // Without this copy, text produced during Start would not reach Revit, because the ref
            // parameter is only updated here.
            message = core.message;
            return core.Result;
        }
    }
}
