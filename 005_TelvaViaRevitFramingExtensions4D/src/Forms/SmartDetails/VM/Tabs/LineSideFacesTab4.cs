/*
 * Sets up the fourth detail-priority tab for line-based side faces, fixing its tag, numbered
 * caption and embedded picture in the constructor and leaving all other tab behaviour to
 * MouseMoveChangeImageTabBase.
 */
using System;
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineSideFacesTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineSideFacesTab4()
        {
            TAG = "LineSideFacesTab4";
            // The caption is the localized priority label plus " 4", so with the text "Detail
            // Priority" the tab reads "Detail Priority 4".
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";
            System.Drawing.Bitmap hbmp = null;
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
