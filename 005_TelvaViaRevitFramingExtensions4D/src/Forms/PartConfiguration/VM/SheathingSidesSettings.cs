using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// A group of settings kept apart for the inner and the outer sheathing; a single-layer part
    /// shows the group as a whole.
    /// </summary>
    public class SheathingSidesSettings
    {
        public UiGroupCaption InnerSheathing { get; set; } = new UiGroupCaption();
        public UiGroupCaption OuterSheathing { get; set; } = new UiGroupCaption();

        public void InitDisplayAttributes()
        {
            InnerSheathing.DisplayName = Localization.GetString("globalCaptionInnerSheating");
            OuterSheathing.DisplayName = Localization.GetString("globalCaptionOuterSheating");
        }
    }
}
