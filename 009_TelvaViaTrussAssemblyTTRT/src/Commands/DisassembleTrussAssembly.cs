using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Truss.AssemblyTT.RT.Workshop;

namespace TelvaVia.Truss.AssemblyTT.RT.Commands
{
    /// <summary>
    /// Takes apart the selected (or picked) assemblies. The disassembler works in the transaction
    /// given here, which it starts and commits; an exception leaves it to roll back.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class DisassembleTrussAssembly : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (Transaction tr = new Transaction(commandData.Application.ActiveUIDocument.Document, "Disassemble"))
            {
                return Assembly.Disassemble(commandData.Application.ActiveUIDocument, tr);
            }
        }
    }
}
