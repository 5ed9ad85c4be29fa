using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Truss.AssemblyTT.RT.Commands
{
    /// <summary>
    /// Opens the Smart Dimensions settings panel. An error goes to Revit, which reports it as the
    /// command's failure.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class OpenSmartDimensionsSettings : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ShowConfigcs.OpenSmartDimensionsSettings(commandData.Application);
            return Result.Succeeded;
        }
    }
}
