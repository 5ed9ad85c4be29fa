namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>How a single-layer part joins at the outer and at the inner corner of an L or V connection.</summary>
    public class PartCornerConnectionSet
    {
        public PartConnectionSettings OuterCorner { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings InnerCorner { get; set; } = new PartConnectionSettings();
    }
}
