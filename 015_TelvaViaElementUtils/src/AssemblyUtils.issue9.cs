using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class AssemblyUtils
    {
        /// <summary>
        /// The members of the assembly.
        /// </summary>
        public static List<Element> GetAllAssemblyElements(AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).ToList();
        }
    }
}
