/*
 * Sets up the outer start-end connection tab, whose images come from the
 * Start-End-Connection-Outer folder.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeStartEndOuter : MouseMoveChangeImageTabBase
    {
        public FreeStartEndOuter()
        {
            TAG = "PartConnectionSettingsTab"; // Do notChange
               DisplayName = Localization.GetString("globalCaptionStartEndConnectionOuterSheathing");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "EndConnection\\Start-End-Connection-Outer\\";
            BaseImageName = "EndConnectionTree_Tab2";
            // Must follow the path and name assignments. For a wood wall, the default secondary
            // image ends in EndConnectionTree_Tab2_3D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
