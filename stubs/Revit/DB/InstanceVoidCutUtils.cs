// Stand-in for the Revit API (Autodesk.Revit.DB.InstanceVoidCutUtils): the voids cutting an element.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class InstanceVoidCutUtils
    {
        /// <summary>The instances whose voids cut the element (recorded on the element).</summary>
        public static ICollection<ElementId> GetCuttingVoidInstances(Element element) => element.CuttingVoidIds.ToList();
    }
}
