namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events
{
    /// <summary>Raised after a configuration tree's nodes were rebuilt.</summary>
    public class TreeNodesChangeEvent : Prism.Events.PubSubEvent
    {
    }
}
