/*
 * Sets up four tab classes on MouseMoveChangeImageTabBase for the vertical-side-faces image. Each
 * constructor sets a TAG, a TabInnerImage pack URI and, from the second class on, a DisplayName
 * numbered 2 to 4. Every class points at the same image file name, so the TAG and caption are what
 * tell the four apart.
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
	public class LineVerticalSideFacesTab : MouseMoveChangeImageTabBase
	{
		/// <summary>
		/// GDI handle release via P/Invoke into gdi32.dll; the bool result reports whether the
		/// object was deleted.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineVerticalSideFacesTab()
		{
			// No DisplayName is assigned for this first tab, so it keeps the base class value
			// while the numbered tabs get "label + number".
			TAG = "LineVerticalSideFacesTab";

			// Unlike the end-face and side-face images, this file name has no "Tree" part. The
			// same name is used by all four classes here.
			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineVerticalSideFacesTab2 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineVerticalSideFacesTab2()
		{
			TAG = "LineVerticalSideFacesTab2";
			// The caption is built as localized label plus " 2", so a label of "Detail Priority"
			// gives "Detail Priority 2".
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineVerticalSideFacesTab3 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineVerticalSideFacesTab3()
		{
			TAG = "LineVerticalSideFacesTab3";
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineVerticalSideFacesTab4 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineVerticalSideFacesTab4()
		{
			TAG = "LineVerticalSideFacesTab4";
			// Priority 4 is the last numbered tab in this set, matching the end-face set.
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

}
