using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Truss.AssemblyTT.RT.Commands
{
    /// <summary>
    /// Makes an assembly of each selected (or picked) truss, named by its Mark. Manual mode: the
    /// assembly steps open and commit their own transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class CreateTrussAssembly : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Assembly.CreateAssembly(commandData.Application);
        }
    }
}
