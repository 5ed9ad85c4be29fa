/*
 * Defines the Custom Joins tab with its tag, display names and image location for the mouse-move
 * image tab base.
 */
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel
{
    public class CustomJoinVmTabProvider : MouseMoveChangeImageTabBase
    {
        public CustomJoinVmTabProvider()
        {
            this.TAG = "CustomJoinTab";
            this.DisplayName = "Custom Joins";
            this.GroupBoxDisplayName = "Custom Joins";

            this.BaseImagePath = @"..\Resources\Images\Tabs\CNC\";
            this.BaseImageName = "CNC_Nailing_Tab1";
            // Called after the base path and image name are set.
            this.SetDefaultImages();
        }
    }
}
