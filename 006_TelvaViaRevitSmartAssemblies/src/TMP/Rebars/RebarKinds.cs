using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    /// <summary>How the plane a bar set's bars lie in is seen in a view: edge-on across it, edge-on up it, slanted, or face-on.</summary>
    public enum RebarPlanePossitionFromViewPerspective
    {
        Horizontal,
        Vertical,
        Diagonal,
        FrontBack,
    }

    /// <summary>A rebar of its own, or a bar of area or path reinforcement.</summary>
    public enum RebarSystemType
    {
        Rebar,
        RebarInSystemArea,
        RebarInSystemPath,
    }

    /// <summary>
    /// Where a bar set lies in a view, to find the sets that overlap: the outline of its bars and
    /// the line that stands for it when sets are ordered.
    /// </summary>
    public class RebarOverlapInfo
    {
        public Outline OutlineBox { get; set; }
        public Line LineRepresentingForPriority { get; set; }
    }
}
