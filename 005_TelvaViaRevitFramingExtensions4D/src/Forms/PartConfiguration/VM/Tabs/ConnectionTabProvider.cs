/*
 * Sets up the tab for the T connection settings and builds its default tab images from the T image
 * folder.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class ConnectionTabProvider:MouseMoveChangeImageTabBase
    {
        public ConnectionTabProvider()
        {
            TAG = "PartConnectionSettingsTab"; // Do notChange
               DisplayName = Localization.GetString("globalCaptionTConnectionInnerSheating");
            BaseImagePath = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\" +
                            "T\\";
            BaseImageName ="TConnectionTree_Tab1";
            // Called last because it builds the paths from BaseImagePath and BaseImageName. With
            // no floor host and no steel tool, the primary image ends in
            // Tabs\T\TConnectionTree_Tab1_2D.png.
            SetDefaultImages();
        }

        public void RefreshTabImages( SheathingConfigurationVM settings)
        {
        }
    }
}
