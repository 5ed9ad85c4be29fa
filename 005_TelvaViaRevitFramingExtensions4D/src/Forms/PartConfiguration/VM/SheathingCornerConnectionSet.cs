namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// How sheathing joins at an L or V corner: for the inner and outer sheathing of the outer and
    /// the inner corner, each with its first and second layer.
    /// </summary>
    public class SheathingCornerConnectionSet
    {
        public CornerConnectionSettings OuterCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings OuterCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings InnerCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings InnerCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();

        public void InitDisplayAttributes(bool setImages)
        {
            OuterCornerInnerSheatingSettings.InitDisplayAttributes(setImages);
            OuterCornerOuterSheatingSettings.InitDisplayAttributes(setImages);
            InnerCornerInnerSheatingSettings.InitDisplayAttributes(setImages);
            InnerCornerOuterSheatingSettings.InitDisplayAttributes(setImages);
        }
    }
}
