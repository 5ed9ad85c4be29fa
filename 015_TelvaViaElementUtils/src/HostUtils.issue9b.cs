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
            return new FilteredElementCollector(host.Document).OfClass(typeof(HostedSweep)).Where(e => e.HostId == host.Id && (view == null || !e.IsHidden(view))).ToList();
        }
    }
}
