using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.CompositionRoot;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    /// <summary>
    /// Takes Smart Assemblies apart: the views and sheets made for each assembly are deleted and
    /// its members set free, in the command's transaction.
    /// </summary>
    public class AssemblyDissassembler
    {
        private readonly UIDocument _uiDocument;
        private readonly Transaction _transaction;

        public AssemblyDissassembler(UIDocument uiDocument, Transaction transaction)
        {
            _uiDocument = uiDocument;
            _transaction = transaction;
        }

        /// <summary>Cancelled when there is nothing to take apart.</summary>
        public Result DisassembleAssemblies(List<AssemblyInstance> assemblies)
        {
            List<AssemblyInstance> valid = assemblies?.Where(a => a != null && a.IsValidObject).ToList();
            if (valid == null || valid.Count == 0)
            {
                return Result.Cancelled;
            }
            foreach (AssemblyInstance assembly in valid)
            {
                Document document = assembly.Document;
                List<ElementId> views = CollectorUtils.GetAllAssemblyViews(assembly).Select(v => v.Id).ToList();
                document.Delete(views);
                assembly.Disassemble();
            }
            return Result.Succeeded;
        }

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
