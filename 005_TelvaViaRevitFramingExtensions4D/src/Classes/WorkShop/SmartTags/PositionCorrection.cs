
namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>The axis and the distance a tag may be moved to get clear of other tags.</summary>
    public class PositionCorrection
    {
        public TagginRulePositionCorrection TagginPositionCorrectionDirection { get; set; }
        public double PositionCorrectionSearchDistance { get; set; }
    }
}
