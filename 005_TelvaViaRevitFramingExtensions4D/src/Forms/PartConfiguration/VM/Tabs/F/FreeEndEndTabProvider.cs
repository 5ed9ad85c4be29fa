/*
 * Sets up the free end-end connection tab, whose images come from the Free-End-End-Outer-Inner
 * folder.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeEndEndTabProvider : MouseMoveChangeImageTabBase
    {
        public FreeEndEndTabProvider()
        {
            TAG = "PartConnectionSettingsTab"; // Do notChange
               DisplayName = Localization.GetString("globalCaptionFreeEndEndConnectionSheathing");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "EndConnection\\Free-End-End-Outer-Inner\\";
            BaseImageName = "EndConnectionTree_Tab4";
            // Must follow the path and name assignments. For a wood wall, the default primary
            // image ends in Free-End-End-Outer-Inner\EndConnectionTree_Tab4_2D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
