namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>The axis along which a tag is moved to a free place.</summary>
    public enum TagginRulePositionCorrection
    {
        Horizontal,
        Vertical
    }
}
