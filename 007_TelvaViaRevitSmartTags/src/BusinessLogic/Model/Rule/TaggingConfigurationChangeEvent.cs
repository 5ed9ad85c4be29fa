namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    /// <summary>Carries the newly chosen tagging configuration to subscribers.</summary>
    public class TaggingConfigurationChangeEvent : Prism.Events.PubSubEvent<TaggingConfigurationWrapper>
    {
    }
}
