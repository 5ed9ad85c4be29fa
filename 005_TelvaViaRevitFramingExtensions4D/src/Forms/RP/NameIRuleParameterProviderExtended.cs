using TelvaVia.Revit.WPFStyles.ObservableCollections;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>A node of the framing configuration tree: its caption, icon and groups of settings.</summary>
    public class NameIRuleParameterProviderExtended
    {
        public string TAG { get; set; }
        public string Name { get; set; }
        public string ImageResourceName { get; set; }
        public bool IsVisible { get; set; } = true;
        public ObservableCollectionEx<IRuleParameterExtendedProvider> RuleParamProvider { get; set; }
    }
}
