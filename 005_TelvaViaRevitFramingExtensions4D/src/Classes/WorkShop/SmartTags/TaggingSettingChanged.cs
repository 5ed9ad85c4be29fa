namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>Raised when a tagging detail's tag type changes, so tree headers can recolour.</summary>
    public class TaggingSettingChanged : Prism.Events.PubSubEvent<bool>
    {
    }
}
