/*
 * Delegating command: Execute wraps the Revit application, message and elements in a Core set up
 * for "CopyTruss". It calls Start and passes Core's message and result straight back.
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

namespace TelvaVia.Revit.TrussRT.Commands
{
    /// <summary>
    /// Revit opens no transaction for this command, so any model edit must happen inside a
    /// transaction started by the called code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class CopyTruss : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "CopyTruss";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
