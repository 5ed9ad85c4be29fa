using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    public static class FrameAssemblyUtils
    {
        /// <summary>The members that host other members (the walls or floors the framing is made for).</summary>
        public static List<Element> GetFrameHostFromMembers(List<Element> members)
        {
            var hostIds = new HashSet<ElementId>(members.Select(m => ElementInfoCS.GetHostElement(m)?.Id)
                .Where(id => id != null && id != ElementId.InvalidElementId));
            return members.Where(m => hostIds.Contains(m.Id)).ToList();
        }
    }
}
