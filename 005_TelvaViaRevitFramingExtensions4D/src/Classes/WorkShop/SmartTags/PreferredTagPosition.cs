using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The place a tagging detail asks for: a side or corner of the element, extra offsets along the
    /// view's right and up axes, and whether the tag keeps clear of other tags.
    /// </summary>
    public class PreferredTagPosition
    {
        public TagginRulePositionHorizontal TagginRulePositionHorizontal { get; set; } = TagginRulePositionHorizontal.Center;
        public TagginRulePositionVertical TagginRulePositionVertical { get; set; } = TagginRulePositionVertical.Center;
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }
        public bool AvoidTagOverlap { get; set; } = true;
    }
}
