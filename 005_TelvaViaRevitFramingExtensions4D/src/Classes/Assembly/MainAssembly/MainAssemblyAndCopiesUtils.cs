using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    public static class MainAssemblyAndCopiesUtils
    {
        /// <summary>
        /// Groups the given assemblies with every copy of them in the model (same assembly type
        /// name); the oldest of a group (lowest id) is its main assembly.
        /// </summary>
        public static List<MainAssemblyAndCopies> GroupAssemblyInstancesSA(List<AssemblyInstance> assemblies)
        {
            var result = new List<MainAssemblyAndCopies>();
            foreach (var group in assemblies.Where(a => a != null).GroupBy(a => a.AssemblyTypeName))
            {
                List<AssemblyInstance> all = new FilteredElementCollector(group.First().Document).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>()
                    .Where(a => a.AssemblyTypeName == group.Key).OrderBy(a => a.Id.Value).ToList();
                result.Add(new MainAssemblyAndCopies { MainAssemblie = all.First(), Copies = all.Skip(1).ToList() });
            }
            return result;
        }
    }
}
