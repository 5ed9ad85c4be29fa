namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>How a single-layer part joins at the outer and at the inner corner of an L or V connection.</summary>
    public class PartCornerConnectionSet
    {
        public PartConnectionSettings OuterCorner { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings InnerCorner { get; set; } = new PartConnectionSettings();
    }

    /// <summary>How a single-layer part ends against another wall and at its free start and end.</summary>
    public class PartFreeEndConnectionSet
    {
        public PartConnectionSettings StartEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
    }

    /// <summary>The special layout split of a part; SplitS is filled when a configuration is opened without it.</summary>
    public class PartSplitSettings
    {
        public TelvaVia.SplitExtentions.SplitSettings SplitS { get; set; }
    }
}
