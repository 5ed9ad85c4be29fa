/*
 * Sets up the base tab for line-based top and bottom faces; its constructor gives only a tag and
 * the embedded picture, and the caption is left to the base class.
 */
using System;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab()
        {
            TAG = "LineTopBottomBasedTab";
            System.Drawing.Bitmap hbmp = null;
            // The pack URI points into the add-in assembly's compiled resources, with the
            // localized file name appended to the Tabs image folder.
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
