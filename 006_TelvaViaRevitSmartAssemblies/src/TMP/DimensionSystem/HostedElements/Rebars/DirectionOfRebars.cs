namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars
{
    /// <summary>How a bar's driving curve runs in a view: across it, up it, slanted in it, or toward the viewer.</summary>
    public enum DirectionOfRebars
    {
        Horizontal,
        Vertical,
        Diagonal,
        FromViewer,
    }
}
