/*
 * User control whose layout lives entirely in XAML.
 */
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
	/// <summary>
	/// NailersMarkingConfigView.xaml 的交互逻辑
	/// </summary>
	public partial class NailersMarkingConfigView : UserControl
	{
		public NailersMarkingConfigView()
		{
			// Builds the element tree declared in the XAML.
			InitializeComponent();
		}

	}
}
