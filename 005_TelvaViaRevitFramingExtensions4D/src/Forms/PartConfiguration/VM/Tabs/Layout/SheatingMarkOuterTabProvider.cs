/*
 * Sets up the outer-sheathing mark tab: a localized caption and the Tab2 picture names under the
 * Mark folder, then loads the default pictures.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    /// <summary>
    /// The mark tab for outer sheathing, with the Tab2 pictures.
    /// </summary>
    public class SheatingMarkOuterTabProvider : MouseMoveChangeImageTabBase
    {
        public SheatingMarkOuterTabProvider()
        {
            // Same tag string as the inner mark tab; only the caption and picture names tell the
            // two apart.
            TAG = "SheatingMarkTab"; // Do notChange
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "Mark\\";
            BaseImageName = "Sheathing_MarkTree_Tab2";
            // Called after the path and name are set; any earlier, it would run before they hold
            // this tab's values.
            SetDefaultImages();
        }
    }
}
