using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class AssemblyUtils
    {
        /// <summary>The members of the assembly.</summary>
        public static List<Element> GetAllAssemblyElements(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).ToList();
        }

        /// <summary>
        /// The members of the assembly's naming category (what the assembly is made of, without what
        /// is fixed to it); all members when none is of that category.
        /// </summary>
        public static List<Element> GetMainElementsOfAssembly(this AssemblyInstance assembly)
        {
            var members = GetAllAssemblyElements(assembly);
            var main = members.Where(e => e.Category != null && e.Category.Id == assembly.NamingCategoryId).ToList();
            return main.Count > 0 ? main : members;
        }
    }
}
