using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class HostUtils
    {
        /// <summary>
        /// The elements of the host's document whose host (as getHost gives it) is the host; with
        /// recursive, also the elements hosted by those, and so on.
        /// </summary>
        public static List<Element> GetHostedElements(Element host, Func<Element, Element> getHost, bool recursive)
        {
            var result = new FilteredElementCollector(host.Document).WhereElementIsNotElementType().Where(e => e.Id != host.Id && getHost(e)?.Id == host.Id).ToList();
            if (recursive)
                foreach (var e in result.ToList())
                    result.AddRange(GetHostedElements(e, getHost, true).Where(x => !result.Contains(x)));
            return result;
        }

        /// <summary>The element whose face a face-based instance sits on; null when it has no host face.</summary>
        public static Element GetHostFromHostFace(FamilyInstance fi)
        {
            ElementId id = fi?.HostFace?.ElementId;
            return id == null || id == ElementId.InvalidElementId ? null : fi.Document?.GetElement(id);
        }

        /// <summary>The sweeps (wall sweeps, slab edges) hosted by the host that the view shows.</summary>
        public static List<Element> GetSweeps(HostObject host, View view)
        {
            return new FilteredElementCollector(host.Document).OfClass(typeof(HostedSweep)).Cast<HostedSweep>()
                .Where(s => s.GetEdgeReferences().Cast<Reference>().Any(r => r.ElementId == host.Id) && (view == null || !s.IsHidden(view))).Cast<Element>().ToList();
        }
    }
}
