namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>How a single-layer part ends against another wall and at its free start and end.</summary>
    public class PartFreeEndConnectionSet
    {
        public PartConnectionSettings StartEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
    }
}
