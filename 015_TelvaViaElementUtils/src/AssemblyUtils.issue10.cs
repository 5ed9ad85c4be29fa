using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class AssemblyUtils
    {
        public static List<ViewSheet> GetAssemblySheets(AssemblyInstance assembly)
        {
            return CollectorUtils.GetAllAssemblyViews(assembly).OfType<ViewSheet>().OrderBy(s => s.SheetNumber).ToList();
        }

        public static Element GetMainElementOfAssembly(AssemblyInstance assembly)
        {
            return GetMainElementOfAssembly(assembly, out List<Element> members);
        }

        /// <summary>
        /// The member of the assembly's naming category the assembly is made for (the one with the
        /// lowest id when there are several), and all its members.
        /// </summary>
        public static Element GetMainElementOfAssembly(this AssemblyInstance assembly, out List<Element> members)
        {
            members = assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).OrderBy(e => e.Id.Value).ToList();
            return members.FirstOrDefault(e => e.Category != null && e.Category.Id == assembly.NamingCategoryId) ?? members.FirstOrDefault();
        }
    }
}
