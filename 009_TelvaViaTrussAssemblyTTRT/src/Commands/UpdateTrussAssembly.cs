using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Truss.AssemblyTT.RT.Commands
{
    /// <summary>
    /// Refreshes the selected (or picked) truss assemblies. Manual mode: the update works in the
    /// transaction opened here, committed when it returns.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class UpdateTrussAssembly : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (Transaction tr = new Transaction(commandData.Application.ActiveUIDocument.Document, "Update Assembly"))
            {
                tr.Start();
                var result = Assembly.UpdateAssembly(commandData.Application);
                tr.Commit();
                return result;
            }
        }
    }
}
