/*
 * User control whose content is declared entirely in its XAML file.
 */
using Autodesk.Revit.DB.Structure;
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
	/// <summary>
	/// RotatedPlatesNailingView.xaml 的交互逻辑
	/// </summary>
	public partial class RotatedPlatesNailingView : UserControl
	{
		public RotatedPlatesNailingView()
		{
			// Creates that XAML content when the control is constructed.
			InitializeComponent();
		}

	}
}
