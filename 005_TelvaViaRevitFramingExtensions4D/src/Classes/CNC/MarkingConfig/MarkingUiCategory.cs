namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>The member groups the marking configuration screen has a node for.</summary>
    public enum MarkingUiCategory
    {
        Plates,
        Studs,
        CltPanels,
        Modules
    }
}
