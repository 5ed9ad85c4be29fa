/*
 * Code-behind whose only job is loading XAML.
 */
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
	/// <summary>
	/// SidingTrimmingView.xaml 的交互逻辑
	/// </summary>
	public partial class SidingTrimmingView : UserControl
	{
		public SidingTrimmingView()
		{
			// Without this call the control renders empty.
			InitializeComponent();
		}

	}
}
