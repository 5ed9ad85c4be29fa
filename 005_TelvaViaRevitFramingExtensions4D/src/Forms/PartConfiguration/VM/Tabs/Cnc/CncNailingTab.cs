using Tallenex.Mui;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab for the CNC nailing settings of sheathing; a part configuration gives it its own
    /// caption.
    /// </summary>
    public class CncNailingTab : MouseMoveChangeImageTabBase
    {
        public CncNailingTab()
        {
            TAG = "CncNailingTab"; // Do notChange
            DisplayName = Localization.GetString("globalCaptionSheathingCncNailing");
        }
    }
}
