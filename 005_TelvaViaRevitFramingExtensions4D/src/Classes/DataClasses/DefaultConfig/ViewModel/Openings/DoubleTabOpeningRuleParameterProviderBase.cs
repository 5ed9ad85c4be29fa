using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
using TelvaVia.Revit.FramingExtensions4D.Forms.RP;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings
{
    /// <summary>
    /// Opening member settings shown on two tabs; some of its settings hold further groups
    /// (their ValueObject is a collection of groups).
    /// </summary>
    public abstract class DoubleTabOpeningRuleParameterProviderBase : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }
        public string DisplayName { get; set; }
        public string GroupName { get; set; }
        public StudType StudsType { get; set; }
        public List<RuleParameterExtended> RuleParameters { get; } = new List<RuleParameterExtended>();
    }
}
