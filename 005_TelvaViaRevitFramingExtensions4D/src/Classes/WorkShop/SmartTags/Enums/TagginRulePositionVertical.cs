namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums
{
    /// <summary>
    /// Where a tag sits up or down the element in the view; the counterpart of
    /// TagginRulePositionHorizontal.
    /// </summary>
    public enum TagginRulePositionVertical
    {
        Center,
        Top,
        Middle,
        Bottom,
        Edge
    }
}
