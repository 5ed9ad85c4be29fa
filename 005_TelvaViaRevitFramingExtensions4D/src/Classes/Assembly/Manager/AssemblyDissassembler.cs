using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    /// <summary>
    /// Takes Smart Assemblies apart: the views and sheets made for each assembly are deleted and
    /// its members set free, in the command's transaction.
    /// </summary>
    public partial class AssemblyDissassembler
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
    }
}
