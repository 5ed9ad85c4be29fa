using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
	/// <summary>
	/// Логика взаимодействия для CommonMarkingView.xaml
	/// </summary>
	public partial class CommonMarkingView : UserControl
	{
		/// <summary>
		/// Holds the general marking switches; each check box is reached through its x:Name field,
		/// so renaming one in XAML breaks code using it.
		/// </summary>
		public CommonMarkingView()
		{
			InitializeComponent();
		}
	}
}
