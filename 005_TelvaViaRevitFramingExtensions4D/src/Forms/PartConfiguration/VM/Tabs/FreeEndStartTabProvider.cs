/*
 * Sets up the free-end connection tab, taking its caption from the framing localization helper
 * instead of the shared one.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class FreeEndStartTabProvider:MouseMoveChangeImageTabBase
    {
        public FreeEndStartTabProvider()
        {
            TAG = "PartConnectionSettingsTab"; // Do notChange
               DisplayName = FramingLocalizationUtils.GetString("globalCaptionFreeEndConnectionSheathing");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "EndConnection\\Free-End-Outer-Inner\\";
            BaseImageName = "EndConnectionTree_Tab3";
            // Must follow the path and name assignments. For a wood wall, the default primary
            // image ends in Free-End-Outer-Inner\EndConnectionTree_Tab3_2D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
