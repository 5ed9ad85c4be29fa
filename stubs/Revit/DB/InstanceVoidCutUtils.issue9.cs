// Stand-in for the Revit API (Autodesk.Revit.DB.InstanceVoidCutUtils): the voids cutting an element.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static partial class InstanceVoidCutUtils
    {
        /// <summary>The instances whose voids cut the element (recorded on the element).</summary>
        public static ICollection<ElementId> GetCuttingVoidInstances(Element element) => element.CuttingVoidIds.ToList();
    }

    public partial class Element
    {
        /// <summary>Stand-in: ids of the void instances that cut this element.</summary>
        public List<ElementId> CuttingVoidIds { get; } = new List<ElementId>();
    }
}
