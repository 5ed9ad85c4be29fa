using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services
{
    public static class AssemblyCreationPrerequests
    {
        /// <summary>
        /// The elements a Smart Assembly can be made of: existing assemblies (to be converted), and
        /// elements that are in no assembly yet and have a Mark to name the assembly by.
        /// </summary>
        public static List<Element> FilterElementsValidForAssembly(List<Element> elements)
        {
            return elements.Where(e => e is AssemblyInstance
                || (e.AssemblyInstanceId == ElementId.InvalidElementId && !string.IsNullOrWhiteSpace(ParameterUtilsAc.GetMark(e))))
                .ToList();
        }
    }
}
