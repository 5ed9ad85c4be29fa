namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>The special layout split of a part; SplitS is filled when a configuration is opened without it.</summary>
    public class PartSplitSettings
    {
        public TelvaVia.SplitExtentions.SplitSettings SplitS { get; set; }
    }
}
