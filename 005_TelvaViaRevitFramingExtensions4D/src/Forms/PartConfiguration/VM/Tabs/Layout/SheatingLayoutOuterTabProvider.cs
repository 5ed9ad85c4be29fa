/*
 * Sets up the outer-sheathing layout tab: a localized caption and the Tab2 picture names under the
 * SheathingLayout folder, then loads the default pictures.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    /// <summary>
    /// The layout tab for outer sheathing, with the Tab2 pictures.
    /// </summary>
    public class SheatingLayoutOuterTabProvider : MouseMoveChangeImageTabBase
    {
        public SheatingLayoutOuterTabProvider()
        {
            // Same tag string as the inner layout tab; only the caption and picture names tell the
            // two apart.
            TAG = "SheathingLayoutTab"; // Do notChange
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
            // Pack URI into this add-in's own assembly resources.
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";
            // Called after the path and name are set; any earlier, it would run before they hold
            // this tab's values.
            SetDefaultImages();
        }
    }
}
