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
}
