/*
 * Runs the "AutoCopyTruss" action by setting up a new Core on every call and passing its message
 * and result back to Revit.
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
    public class AutoCopyTruss : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            // This action string is the only value that sets the command apart from the other
            // commands built the same way; the rest of Execute matches them.
            core.action = "AutoCopyTruss";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
