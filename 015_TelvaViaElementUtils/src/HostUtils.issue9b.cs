using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class HostUtils
    {
        /// <summary>The sweeps (wall sweeps, slab edges) hosted by the host that the view shows.</summary>
        public static List<Element> GetSweeps(HostObject host, View view)
        {
            return new FilteredElementCollector(host.Document).OfClass(typeof(HostedSweep)).Cast<HostedSweep>()
                .Where(s => s.GetEdgeReferences().Cast<Reference>().Any(r => r.ElementId == host.Id) && (view == null || !s.IsHidden(view))).Cast<Element>().ToList();
        }
    }
}
