using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// How the parts of the first and second layer are joined where two walls meet.
    /// </summary>
    public class CornerConnectionSettings
    {
        public PartConnectionSettings LConnectionFirstLayerSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings LConnectionSecondLayerSettings { get; set; } = new PartConnectionSettings();

        /// <summary>
        /// Sets the L-corner captions of the two layers, and their picture keys when setImages is
        /// true (a caller that shows other pictures passes false).
        /// </summary>
        public void InitDisplayAttributes(bool setImages)
        {
            LConnectionFirstLayerSettings.DisplayName = Localization.GetString("globalCaptionLConnectedWall");
            LConnectionSecondLayerSettings.DisplayName = Localization.GetString("globalCaptionLConnectedWallSecondLayer");
            if (setImages)
            {
                LConnectionFirstLayerSettings.DisplayImage = "L1";
                LConnectionSecondLayerSettings.DisplayImage = "L2";
            }
        }
    }
}
