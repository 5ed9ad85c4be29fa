/*
 * Revit entry point that hands the whole run to Core. It fills Core with the Revit application,
 * message and element set, names the action "Attach3DGridToRoof" and calls Start. It then returns
 * Core's message and result.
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
    /// <summary>
    /// With manual transactions Revit opens none, so Core must start and commit its own before it
    /// edits the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class Attach3DGridToRoof : IExternalCommand
    {
        public Attach3DGridToRoof() { }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "Attach3DGridToRoof";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
