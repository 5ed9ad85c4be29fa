/*
 * Sets up the second detail-priority tab for line-based top and bottom faces, giving it a tag, a
 * numbered caption and the same picture the unnumbered line top/bottom tab uses.
 */
using System;
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab2()
        {
            TAG = "LineTopBottomBasedTab2";
            // The priority number is appended after a space to the localized label, giving "Detail
            // Priority 2" when that label text is used.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";
            System.Drawing.Bitmap hbmp = null;
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
