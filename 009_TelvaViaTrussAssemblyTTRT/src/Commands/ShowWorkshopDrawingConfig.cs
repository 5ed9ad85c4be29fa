using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Truss.AssemblyTT.RT.Commands
{
    /// <summary>
    /// Opens the workshop drawing settings (assemblies, dimensions, tags, annotations). ReadOnly
    /// mode: the settings are files, not model changes.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class ShowWorkshopDrawingConfig : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return ShowConfigcs.ShowWorkshopDrawingConfigW(commandData.Application, TelvaVia.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentLibaryPath());
        }
    }
}
