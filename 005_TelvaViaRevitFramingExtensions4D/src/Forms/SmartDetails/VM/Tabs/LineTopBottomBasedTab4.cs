/*
 * Sets up the fourth detail-priority tab for line-based top and bottom faces, assigning its tag, a
 * caption ending in " 4" and the shared line top/bottom picture in the constructor.
 */
using System;
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab4 : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Binds the GDI DeleteObject function, which frees a GDI object handle and returns false
        /// when the handle is not valid.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab4()
        {
            TAG = "LineTopBottomBasedTab4";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";
            System.Drawing.Bitmap hbmp = null;
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
