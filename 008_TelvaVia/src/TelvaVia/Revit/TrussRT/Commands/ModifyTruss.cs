/*
 * Entry point for the "ModifyTruss" action. Execute only sets up a Core from the command data,
 * starts it, and forwards its message and result to Revit.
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
using Tallenex.Revit.Truss;

namespace TelvaVia.Revit.TrussRT.Commands
{
    /// <summary>
    /// Manual transactions: Revit starts none before calling Execute, so the action must open and
    /// commit any transaction it needs to edit the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class ModifyTruss : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            Core core = new Core();
            core.uiApp = commandData.Application;
            core.message = message;
            core.elements = elements;
            core.action = "ModifyTruss";
            core.Start();
            message = core.message;
            return core.Result;
        }
    }
}
