/*
 * Every button of the workshop drawing configuration dialog forwards to the WorkshopConfigManager
 * that Init builds, either from a configuration's name or from an assembly's own configuration.
 * Init must run before the window is shown, since the handlers and bindings use ConfigManager.
 * Save As and Rename ask for the name in an input box prefilled with the current name.
 */
using System.Diagnostics;
using System.Windows;
using Autodesk.Revit.DB;
using Microsoft.VisualBasic;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.VM;

namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// The workshop drawing configuration window: a named configuration (or an assembly's own) with
    /// its views. Save writes it; OK saves and closes with true.
    /// </summary>
    public partial class MainWindow : Window
    {
        private AssemblyViewConfigVisibility _visibility;

        public MainWindow(FrameHostType frameHostType)
        {
            InitializeComponent();
            frameHostText.Text = frameHostType.ToString();
        }

        public WorkshopConfigManager ConfigManager { get; private set; }

        public string HelpURl { get; set; }

        public WPF_DOC_HACk RDOC { get; set; }

        public void Init(AssemblyViewConfigVisibility visibility, Document document, string currentConfigurationName)
        {
            Init(visibility, new WorkshopConfigManager(currentConfigurationName));
        }

        public void Init(AssemblyViewConfigVisibility visibility, Document document, AssemblyViewInstanceConfig currentConfiguration)
        {
            Init(visibility, new WorkshopConfigManager(currentConfiguration));
        }

        private void Init(AssemblyViewConfigVisibility visibility, WorkshopConfigManager configManager)
        {
            _visibility = visibility;
            ConfigManager = configManager;
            // Set last: ConfigManager raises no change notice, so it must be assigned before the
            // window becomes its own binding source.
            DataContext = this;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            ConfigManager.Save();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            ConfigManager.Save();
            // On a modal window, setting DialogResult closes it and makes ShowDialog return true;
            // saving first means the write is done before closing.
            DialogResult = true;
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e)
        {
            string name = Interaction.InputBox("Name", "Save As", ConfigManager.CurrentName);
            // InputBox returns an empty string on Cancel, so a cancelled or blank entry does
            // nothing.
            if (!string.IsNullOrWhiteSpace(name))
            {
                ConfigManager.SaveAs(name);
            }
        }

        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            string name = Interaction.InputBox("Name", "Rename", ConfigManager.CurrentName);
            // An unchanged name is skipped as well.
            if (!string.IsNullOrWhiteSpace(name) && name != ConfigManager.CurrentName)
            {
                ConfigManager.Rename(name);
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            ConfigManager.Delete();
        }

        private void SmartTags_Click(object sender, RoutedEventArgs e)
        {
            ConfigManager.ShowSTags();
        }

        private void Dimensioning_Click(object sender, RoutedEventArgs e)
        {
            // Opens the dimensioning window as not modeless, with an empty active configuration
            // name; nothing happens before Init or when no action was set.
            _visibility?.ShowDimensionigWindow?.Invoke(false, "");
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start passes the address to the shell; an unset or empty help address does
            // nothing.
            if (!string.IsNullOrEmpty(HelpURl))
            {
                Process.Start(HelpURl);
            }
        }
    }
}
