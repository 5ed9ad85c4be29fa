/*
 * Revit command that passes the "FrameTwoBeamsB" action to Core. Core receives the application,
 * message and selected elements, and Start runs the action. Execute returns Core's message and
 * result.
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

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class FrameTwoBeamsB : IExternalCommand
    {
        /// <summary>
        /// The ref message starts as Revit's value and is replaced by Core's message after the run.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "FrameTwoBeamsB";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
