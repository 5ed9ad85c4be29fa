using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    public partial class SmartAssembliesAssemblyManager
    {
        /// <summary>
        /// The model elements hosted by the assembly's members that are not members yet (openings
        /// only when they belong to the assembly); a T4R configuration takes what those host too.
        /// </summary>
        public static List<ElementId> GetSmartAssembliesNewMembers(AssemblyInstance assembly, bool isT4R, bool includeOpeningsToAssembly)
        {
            Document doc = assembly.Document;
            var members = new HashSet<ElementId>(assembly.GetMemberIds());
            var result = new List<ElementId>();
            foreach (var member in members.Select(doc.GetElement).Where(e => e != null).ToList())
            {
                foreach (var hosted in HostUtils.GetHostedElements(member, ElementInfoCS.GetHostElement, isT4R))
                {
                    if (members.Contains(hosted.Id) || result.Contains(hosted.Id) || hosted is View || hosted is AssemblyInstance
                        || hosted.OwnerViewId != ElementId.InvalidElementId)
                        continue;
                    if (hosted is Opening && !includeOpeningsToAssembly)
                        continue;
                    result.Add(hosted.Id);
                }
            }
            return result;
        }
    }
}
