/*
 * Sets up the special-layout split settings tab, which reuses the outer sheathing layout images.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared
{
    public class SplitSettingsTabProvider : MouseMoveChangeImageTabBase
    {
        
        public SplitSettingsTabProvider()
        {
            TAG = "SplitSettingsTab"; // Do notChange
            // The second argument is passed alongside the localization key.
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSpecialLayout","Special Layout");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "SheathingLayout\\";
            BaseImageName = "Sheathing_LayoutTree_Tab2";
            // Must follow the path and name assignments. The default primary image ends in
            // Sheathing_LayoutTree_Tab2_2D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
