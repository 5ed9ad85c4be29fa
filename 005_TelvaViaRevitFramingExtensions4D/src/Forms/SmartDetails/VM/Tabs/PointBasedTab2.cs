/*
 * Sets up the second detail-priority tab for point-based details, using the point top/bottom faces
 * picture and a caption ending in " 2".
 */
using System;
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointBasedTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointBasedTab2()
        {
            // The tag is a fixed string equal to the class name, whereas the caption below goes
            // through localization, so only the caption varies with the UI language.
            TAG = "PointBasedTab2";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";
            System.Drawing.Bitmap hbmp = null;
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
