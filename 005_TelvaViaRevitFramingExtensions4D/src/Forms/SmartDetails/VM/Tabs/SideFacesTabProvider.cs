/*
 * Sets up three tab classes on MouseMoveChangeImageTabBase, each configured only in its
 * constructor. Every class sets a TAG and the same side-faces TabInnerImage URI, and the second
 * and third also set a numbered DisplayName. The URI joins a fixed resource folder with the file
 * name returned by GetLocalizedFileName.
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
	public class LineSideFacesTabProvider : MouseMoveChangeImageTabBase
	{
		/// <summary>
		/// Same GDI release call as declared on the other tab classes; false means the handle could
		/// not be deleted.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineSideFacesTabProvider()
		{
			// This TAG string does not match the class name: it lacks the "Provider" suffix and
			// follows the "...Tab" form of the numbered classes.
			TAG = "LineSideFacesTab";

			// This image name is shared by all three classes in this file, so switching tabs
			// changes the TAG and caption but not this URI.
			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineSideFacesTab2 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineSideFacesTab2()
		{
			TAG = "LineSideFacesTab2";
			// The numbering in this set stops at 3, while the end-face and vertical-side sets go
			// up to 4.
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

	public class LineSideFacesTab3 : MouseMoveChangeImageTabBase
	{
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		public LineSideFacesTab3()
		{
			TAG = "LineSideFacesTab3";
			DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

			TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");

		}
		public void RefreshTabImages(SmartDetailsConfiguration settings)
		{
		}
	}

}
