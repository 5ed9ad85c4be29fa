/*
 * User control defined wholly by its XAML markup.
 */
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
	/// <summary>
	/// SidingNailingView.xaml 的交互逻辑
	/// </summary>
	public partial class SidingNailingView : UserControl
	{
		public SidingNailingView()
		{
			// Loads that markup into this instance.
			InitializeComponent();
		}

	}
}
