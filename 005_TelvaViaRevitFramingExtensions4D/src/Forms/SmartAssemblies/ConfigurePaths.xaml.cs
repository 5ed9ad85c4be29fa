/*
 * Code behind the configuration-folder dialog: OK closes it only once Persist accepts the folder,
 * and Help opens the help address passed in.
 */
using System.Diagnostics;
using System.Windows;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>Edits the configuration folder (a ConfigurationPathConfig as DataContext); OK takes it into use.</summary>
    public partial class ConfigurePaths : Window
    {
        private readonly string _helpUrl;

        public ConfigurePaths(string helpUrl)
        {
            InitializeComponent();
            _helpUrl = helpUrl;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // A blank or rejected folder, or another DataContext, leaves the window open so the
            // path can be corrected.
            if ((DataContext as ConfigurationPathConfig)?.Persist() == true)
            {
                // Setting DialogResult closes a window shown with ShowDialog.
                DialogResult = true;
            }
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(_helpUrl);
        }
    }
}
