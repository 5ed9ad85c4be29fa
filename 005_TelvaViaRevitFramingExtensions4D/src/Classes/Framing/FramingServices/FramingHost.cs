using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.FramingServices
{
    /// <summary>
    /// An element that carries framing members (a wall, a truss, a beam), and the members it carries:
    /// the other members of its assembly and the elements it hosts.
    /// </summary>
    public class FramingHost
    {
        public FramingHost(Element host)
        {
            Host = host;
        }

        public Element Host { get; }

        public List<Element> GetMembers()
        {
            if (Host?.Document == null)
            {
                return new List<Element>();
            }
            Document doc = Host.Document;
            return new FilteredElementCollector(doc).WhereElementIsNotElementType()
                .Where(e => e.Id != Host.Id && !(e is AssemblyInstance) && !(e is View)
                    && ((Host.AssemblyInstanceId != ElementId.InvalidElementId && e.AssemblyInstanceId == Host.AssemblyInstanceId) || ElementInfoCS.GetHostElement(e)?.Id == Host.Id))
                .ToList();
        }
    }
}
