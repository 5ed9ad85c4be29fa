// Stand-in for the Revit API (Autodesk.Revit.DB): sweeps hosted by walls and floors, and grids.
namespace Autodesk.Revit.DB
{
    /// <summary>A sweep along the edges of its host (HostId).</summary>
    public partial class HostedSweep : HostObject { }

    /// <summary>A slab edge: a sweep along a floor's edges.</summary>
    public partial class SlabEdge : HostedSweep { }

    /// <summary>A grid line of the model.</summary>
    public partial class Grid : Element
    {
        public Curve Curve { get; set; }
    }
}
