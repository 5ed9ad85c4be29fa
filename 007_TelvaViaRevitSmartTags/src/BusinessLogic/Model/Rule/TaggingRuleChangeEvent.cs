/*
 * Prism pub/sub event that carries a TaggingRuleWrapper; TaggingTreeViewModel publishes it
 * whenever a non-null tree node is selected.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;

namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    public class TaggingRuleChangeEvent : Prism.Events.PubSubEvent<TaggingRuleWrapper>
    {

    }
}
