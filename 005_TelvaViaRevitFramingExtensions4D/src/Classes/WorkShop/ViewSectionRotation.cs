namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>How an assembly's section view is turned in its plane from the assembly's frame.</summary>
    public enum ViewSectionRotation
    {
        None,
        Clockwise,
        CounterClockwise,
        UpsideDown,
    }
}
