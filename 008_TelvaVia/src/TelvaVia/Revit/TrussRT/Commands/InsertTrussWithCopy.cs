/*
 * Revit command that passes the "InsertTrussWithCopy" action to Core. A new Core takes the
 * application, message and elements, and Start does the work. Execute returns Core's message and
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
using TelvaVia.Revit.FramingExtensions;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class InsertTrussWithCopy : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "InsertTrussWithCopy";
            core.Start();
            message = core.message;
            // Core's result is returned as is, so whether the command reports Succeeded, Failed or
            // Cancelled is decided inside Core.
            return core.Result;
        }
    }
}
