/*
 * Four view-model tab types for point end faces, each derived from MouseMoveChangeImageTabBase,
 * differing only in what their constructors assign. Each constructor sets a TAG naming its own
 * class and a TabInnerImage pack URI. The second to fourth tabs also set a DisplayName from the
 * labelDetailPriority string plus their number. All four use the same localized
 * PointEndFacesTree_Tab1_2D_X.png image.
 */
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointEndFacesTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Declares the Windows GDI DeleteObject function for P/Invoke; it takes a GDI object
        /// handle and returns false when that handle cannot be freed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointEndFacesTab()
        {
            // Unlike the numbered tabs, this one assigns no DisplayName here.
            TAG = "PointEndFacesTab";

            // The pack URI points at a resource compiled into the
            // TelvaVia.Revit.FramingExtensions4D assembly, and the localized name is appended
            // right after the Tabs folder's trailing backslash.
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointEndFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointEndFacesTab2 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointEndFacesTab2()
        {
            TAG = "PointEndFacesTab2";
            // If the lookup yields "Detail Priority", the title becomes "Detail Priority 2"; the
            // number is added after localization, so it is never translated.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointEndFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointEndFacesTab3 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointEndFacesTab3()
        {
            TAG = "PointEndFacesTab3";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointEndFacesTree_Tab1_2D_X.png");
        }
    }

    public class PointEndFacesTab4 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(System.IntPtr hObject);

        public PointEndFacesTab4()
        {
            TAG = "PointEndFacesTab4";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";

            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName(@"PointEndFacesTree_Tab1_2D_X.png");
        }
    }
}
