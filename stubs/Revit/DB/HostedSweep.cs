// Stand-in for the Revit API (Autodesk.Revit.DB.HostedSweep).
namespace Autodesk.Revit.DB
{
    public class HostedSweep : HostObject
    {
        /// <summary>The edges of its host the sweep runs along (here one reference to the host).</summary>
        public ReferenceArray GetEdgeReferences() =>
            new ReferenceArray(Document?.GetElement(HostId) is Element host ? new[] { new Reference(host) } : new Reference[0]);
    }
}
