// Stand-in for the Revit API (Autodesk.Revit.DB.SlabEdge).
namespace Autodesk.Revit.DB
{
    /// <summary>A slab edge: a sweep along a floor's edges.</summary>
    public class SlabEdge : HostedSweep { }
}
