using System.Windows;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ViewModel;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>Chooses the workshop configuration to create (or change) assemblies with; DialogResult true goes on.</summary>
    public partial class StartCreateWindow : Window
    {
        public StartCreateWindow(StartDimensioningVM startInfo)
        {
            InitializeComponent();
            DataContext = startInfo;
        }

        private void ButtonCreate_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
