using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.ElementUtils
{
    public static partial class ElementInfoCS
    {
        /// <summary>
        /// The element's host: a family instance's host, a rebar's host, or the element it is
        /// hosted by; null when it has none.
        /// </summary>
        public static Element GetHostElement(Element element)
        {
            if (element == null)
                return null;
            if (element is FamilyInstance fi && fi.Host != null)
                return fi.Host;
            if (element is Rebar rebar)
                return element.Document.GetElement(rebar.GetHostId());
            if (element is RebarInSystem ris)
                return element.Document.GetElement(ris.GetHostId());
            return element.Document.GetElement(element.HostId);
        }

        public static Element GetHostElement(this FamilyInstance fi)
        {
            return GetHostElement((Element)fi);
        }
    }
}
