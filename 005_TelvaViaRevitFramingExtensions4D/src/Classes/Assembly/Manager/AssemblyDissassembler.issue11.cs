using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.CompositionRoot;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    public partial class AssemblyDissassembler
    {
        /// <summary>
        /// Takes apart the selected assemblies of any kind, or, when none is selected, those the user
        /// picks, in the caller's transaction (started here when it is not). Cancelled when there is
        /// nothing to take apart.
        /// </summary>
        public Result PrompToDisassembleAnyAssembly()
        {
            List<AssemblyInstance> assemblies = SelectionUtils.GetSelectedElementsOrPrompt(_uiDocument, SmartAssembliesServiceLocator.GetCreateAssembliesSelectionFilter(), "Pick assemblies to disassemble")
                .OfType<AssemblyInstance>().ToList();
            if (assemblies.Count == 0)
            {
                return Result.Cancelled;
            }
            bool started = !_transaction.HasStarted();
            if (started)
            {
                _transaction.Start();
            }
            Result result = DisassembleAssemblies(assemblies);
            if (started)
            {
                _transaction.Commit();
            }
            SelectionUtils.ClearSelection(_uiDocument);
            return result;
        }
    }
}
