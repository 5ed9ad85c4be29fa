using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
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
