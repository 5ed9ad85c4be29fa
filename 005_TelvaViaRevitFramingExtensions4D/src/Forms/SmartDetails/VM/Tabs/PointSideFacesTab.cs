/*
 * Four view-model tab types for point side faces, built like the end-face tabs and derived from
 * MouseMoveChangeImageTabBase. Each constructor sets a TAG string equal to its class name and a
 * TabInnerImage pack URI. Tabs two to four add a DisplayName from the labelDetailPriority string
 * followed by a space and their number. Every tab shows the same PointSideFacesTree_Tab1_2D_X.png
 * image, passed through LocalizedFileNameProvider.
 */
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointSideFacesTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// P/Invoke declaration of the GDI DeleteObject call, which releases a GDI object by its
        /// handle and reports success as a bool.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointSideFacesTab()
        {
            // This tab assigns only TAG and TabInnerImage, with no numbered DisplayName.
            TAG = "PointSideFacesTab";

            // The file name goes through LocalizedFileNameProvider, and whatever name it returns
            // is joined to the resource folder path inside the TelvaVia.Revit.FramingExtensions4D
            // assembly.
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointSideFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointSideFacesTab2 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointSideFacesTab2()
        {
            TAG = "PointSideFacesTab2";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointSideFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointSideFacesTab3 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointSideFacesTab3()
        {
            TAG = "PointSideFacesTab3";
            // The suffix " 3" is concatenated after the localized label, so a label of "Detail
            // Priority" gives "Detail Priority 3".
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointSideFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointSideFacesTab4 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointSideFacesTab4()
        {
            TAG = "PointSideFacesTab4";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointSideFacesTree_Tab1_2D_X.png");
        }
    }
}
