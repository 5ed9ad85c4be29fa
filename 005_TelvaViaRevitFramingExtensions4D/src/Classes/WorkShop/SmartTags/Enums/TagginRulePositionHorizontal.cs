namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums
{
    /// <summary>
    /// Where a tag sits across the element in the view: a side, the middle between the corners, the
    /// centre, or the edge of the element's host.
    /// </summary>
    public enum TagginRulePositionHorizontal
    {
        Center,
        Left,
        Middle,
        Right,
        Edge
    }
}
