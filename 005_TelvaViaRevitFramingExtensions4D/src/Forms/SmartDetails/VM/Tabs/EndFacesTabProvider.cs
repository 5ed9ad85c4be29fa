/*
 * Sets up four tab classes on MouseMoveChangeImageTabBase. Each one is configured entirely in its
 * constructor, which sets a TAG string, a numbered DisplayName for all but the first, and a
 * TabInnerImage pack URI. All four use the same image file name, so they differ only in TAG and
 * DisplayName.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Tallenex.Mui;
using Localization = Tallenex.Mui.Localization;

using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
	public class LineEndFacesTab : MouseMoveChangeImageTabBase
	{
		/// <summary>
		/// Win32 GDI call that releases a GDI object handle such as a bitmap. It returns false when
		/// the handle is invalid or still selected into a device context.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineEndFacesTab()
		{
			// This first tab sets no DisplayName here, so its caption is whatever
			// MouseMoveChangeImageTabBase provides.
			TAG = "LineEndFacesTab";

			// Pack URI into this add-in assembly's resources. Only the trailing file name comes
			// from GetLocalizedFileName; the folder part is fixed text.
			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineEndFacesTab2 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineEndFacesTab2()
		{
			TAG = "LineEndFacesTab2";
			// The caption is the text Localization returns for "labelDetailPriority" followed by a
			// space and the tab number. For example, if that text is "Detail Priority", the result
			// is "Detail Priority 2". Tabs 3 and 4 below follow the same pattern.
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineEndFacesTab3 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineEndFacesTab3()
		{
			TAG = "LineEndFacesTab3";
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineEndFacesTab4 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineEndFacesTab4()
		{
			TAG = "LineEndFacesTab4";
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

}
