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

namespace Autodesk.Revit.DB
{
    /// <summary>An opening cut in its host (HostId).</summary>
    public partial class Opening : Element { }
}

namespace Autodesk.Revit.DB
{
    /// <summary>A schedule (ViewType Schedule) or material take-off (ViewType ColumnSchedule etc.) view.</summary>
    public partial class ViewSchedule : View { public ViewSchedule() { ViewType = ViewType.Schedule; } }
}

namespace Autodesk.Revit.DB
{
    /// <summary>A spot elevation: the height of a referenced point, shown in its view.</summary>
    public partial class SpotDimension : Dimension
    {
        public XYZ Point { get; set; }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A spot elevation of the point on the referenced element, in the view.</summary>
        public Autodesk.Revit.DB.SpotDimension NewSpotElevation(Autodesk.Revit.DB.View view, Autodesk.Revit.DB.Reference reference,
            Autodesk.Revit.DB.XYZ origin, Autodesk.Revit.DB.XYZ bend, Autodesk.Revit.DB.XYZ end, Autodesk.Revit.DB.XYZ refPt, bool hasLeader)
        {
            return document.AddNew(new Autodesk.Revit.DB.SpotDimension { OwnerViewId = view.Id, Point = origin });
        }
    }
}
