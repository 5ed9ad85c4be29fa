/*
 * Sets up two division profile tabs, one for inner and one for outer sheathing. They share one tag
 * and the SheathingLayout folder, and differ only in caption and image base name.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
    public class DivisionProfileInnerTabProvider : MouseMoveChangeImageTabBase
    {
        
        public DivisionProfileInnerTabProvider()

        {
            TAG = "DivisionProfileTab"; // Do notChange
               DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "SheathingLayout\\";
            BaseImageName ="Sheathing_LayoutTree_Tab1";
            // Runs after the path and name are set. The inner tab's default primary image ends in
            // Sheathing_LayoutTree_Tab1_2D.png.
            SetDefaultImages();

            
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
    public class DivisionProfileOuterTabProvider : MouseMoveChangeImageTabBase
    {
        
        public DivisionProfileOuterTabProvider()

        {
            TAG = "DivisionProfileTab"; // Do notChange
              DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "SheathingLayout\\";
            BaseImageName ="Sheathing_LayoutTree_Tab2";
            // The outer tab uses Tab2 images, the same set as the outer opening-offset tab, ending
            // in Sheathing_LayoutTree_Tab2_2D.png.
            SetDefaultImages();

            
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
