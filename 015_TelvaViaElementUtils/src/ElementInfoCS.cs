using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.ElementUtils
{
    public static class ElementInfoCS
    {
        /// <summary>
        /// The element's host: a family instance's host, a rebar's host, or the element it is
        /// hosted by (an opening's, a hosted sweep's); null when it has none.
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
            if (element is Opening opening)
                return opening.Host;
            if (element is HostedSweep sweep && sweep.GetEdgeReferences().Size > 0)
                return element.Document.GetElement(sweep.GetEdgeReferences().get_Item(0).ElementId);
            return null;
        }

        public static Element GetHostElement(this FamilyInstance fi)
        {
            return GetHostElement((Element)fi);
        }
    }
}
