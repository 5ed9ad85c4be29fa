/*
 * Code behind the template-path dialog: OK saves the edited DataContext and closes with a true
 * result, and Help opens the help address passed in.
 */
using System.Diagnostics;
using System.Windows;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>Edits the template project paths (a ConfigureRevitTemplateFilesConfig as DataContext); OK saves them.</summary>
    public partial class ConfigureFilePaths : Window
    {
        private readonly string _helpUrl;

        public ConfigureFilePaths(string helpUrl)
        {
            InitializeComponent();
            _helpUrl = helpUrl;
        }

        /// <summary>
        /// When the DataContext is of another type nothing is saved, yet the dialog still closes
        /// with true.
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ConfigureRevitTemplateFilesConfig)?.Persist();
            DialogResult = true;
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it with its default
            // handler.
            Process.Start(_helpUrl);
        }
    }
}
