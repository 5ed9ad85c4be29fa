using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
using TelvaVia.Revit.WPFStyles.ObservableCollections;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>A group of settings of a configuration tab, named after the member (stud type) it sets up.</summary>
    public interface IRuleParameterExtendedProvider
    {
        string TAG { get; }
        string DisplayName { get; set; }
        /// <summary>The caption shown when the stud type gives no name.</summary>
        string GroupName { get; }
        StudType StudsType { get; }
    }

    /// <summary>One setting of a group; a setting may hold further groups (ValueObject).</summary>
    public class RuleParameterExtended
    {
        public object ValueObject { get; set; }
    }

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
