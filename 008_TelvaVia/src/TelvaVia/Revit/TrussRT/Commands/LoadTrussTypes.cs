/*
 * Revit command whose Execute only passes the "LoadTrussTypes" action to a new Core and starts it.
 * It reports Core's message and result back to Revit.
 */
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Geometry;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Revit.UI.Selection;
using System.Windows.Controls;
using TelvaVia.ElementUtils;
using Autodesk.Revit.Attributes;
using TelvaVia.Revit.FramingExtensions;

namespace TelvaVia.Revit.TrussRT.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class LoadTrussTypes : IExternalCommand
    {
        /// <summary>
        /// Each call creates a new Core, so the fields set below are never carried over from an
        /// earlier run.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "LoadTrussTypes";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
