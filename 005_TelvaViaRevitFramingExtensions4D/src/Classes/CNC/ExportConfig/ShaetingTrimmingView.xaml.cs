/*
 * Code-behind that only instantiates the XAML-declared layout.
 */
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
	/// <summary>
	/// ShaetingTrimmingView.xaml 的交互逻辑
	/// </summary>
	public partial class ShaetingTrimmingView : UserControl
	{
		public ShaetingTrimmingView()
		{
			// The WPF build generates this method from the XAML.
			InitializeComponent();
		}

	}
}
