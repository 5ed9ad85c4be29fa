/*
 * Sets up the L inner-corner tab for inner sheathing, whose images come from the
 * Inner-Corner-Inner-Sheating folder.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LInnerCornerInnerTabProvider : MouseMoveChangeImageTabBase
    {
        public LInnerCornerInnerTabProvider()
        {
            TAG = "PartConnectionSettingsTab"; // Do notChange
               DisplayName = Localization.GetString("globalCaptionInnerInnerSheating");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "L\\Inner-Corner-Inner-Sheating\\";
            BaseImageName = "LConnectionTree_Tab2";
            // Must follow the path and name assignments. For a wood wall, the default primary
            // image ends in LConnectionTree_Tab2_2D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
