/*
 * Sets up the sheathing dimensions tab, whose tag matches its image base name.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class SheatingDimensionsTabProvider : MouseMoveChangeImageTabBase
    {
     
        public SheatingDimensionsTabProvider()
        {
            TAG = "SheathingDimensionsTree_Tab1"; // Do notChange
            DisplayName = Localization.GetString("globalCaptionSheatingDimensions");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "SheatingDimensions\\";
            BaseImageName = "SheathingDimensionsTree_Tab1"; 
            // Must follow the path and name assignments. For a wood wall, the default primary
            // image ends in SheatingDimensions\SheathingDimensionsTree_Tab1_2D.png.
            SetDefaultImages();
        }

   

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
