namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>The side from which horizontal sheathing boards are laid along a wall.</summary>
    public enum HorizontalSheathingDirection
    {
        LeftToRight,
        RightToLeft
    }
}
