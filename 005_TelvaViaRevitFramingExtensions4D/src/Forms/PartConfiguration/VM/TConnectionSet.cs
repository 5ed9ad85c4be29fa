/*
 * Wraps a corner connection settings object and relabels it for a T connection. After the corner
 * display setup runs, the captions and image keys of the first and second layers are overwritten.
 */
using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    public class TConnectionSet
    {
        private CornerConnectionSettings settings= new CornerConnectionSettings();



        public CornerConnectionSettings Settings
        {
            get => settings;
            set => settings = value;
        }



        public void InitDisplayAttributes()
        {
            // Runs first so that the T-specific captions and images set below replace whatever
            // this call assigns.
            Settings.InitDisplayAttributes( false);
            
            Settings.LConnectionFirstLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWall");
            Settings.LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaptionTConnectedWallSecondLayer");
            
            Settings.LConnectionFirstLayerSettings.DisplayImage = "T1";
            Settings.LConnectionSecondLayerSettings.DisplayImage = "T2";

        }
    }
}
