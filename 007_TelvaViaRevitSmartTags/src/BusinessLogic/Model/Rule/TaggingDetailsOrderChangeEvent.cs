namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    /// <summary>Raised when the details of the selected rule were added, removed or reordered.</summary>
    public class TaggingDetailsOrderChangeEvent : Prism.Events.PubSubEvent
    {
    }
}
