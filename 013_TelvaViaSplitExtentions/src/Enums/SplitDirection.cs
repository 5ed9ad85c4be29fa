namespace TelvaVia.SplitExtentions.Enums
{
    /// <summary>
    /// Orientation of the line a profile is split along.
    /// </summary>
    public enum SplitDirection
    {
        Horizontal,
        Vertical
    }
}
