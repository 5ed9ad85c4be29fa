using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
	/// <summary>
	/// Логика взаимодействия для MarkingByParametersView.xaml
	/// </summary>
	public partial class MarkingByParametersView : UserControl
	{
		/// <summary>
		/// Marking by parameters panel; its layout is an empty Grid, so nothing shows until
		/// controls are added.
		/// </summary>
		public MarkingByParametersView()
		{
			InitializeComponent();
		}
	}
}
