using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;

namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    /// <summary>Carries the rules in their new tree order.</summary>
    public class TaggingRulesOrderChangeEvent : Prism.Events.PubSubEvent<IEnumerable<TaggingRule>>
    {
    }
}
