namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// The kind of host a framing tool works on; Void is the wall tool's own setting, which the
    /// configuration pictures show as a wall.
    /// </summary>
    public enum FrameHostType
    {
        Void,
        WallFrame,
        FloorFrame,
        RoofFrame
    }
}
