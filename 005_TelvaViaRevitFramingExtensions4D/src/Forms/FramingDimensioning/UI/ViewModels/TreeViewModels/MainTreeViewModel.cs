using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels
{
    /// <summary>
    /// The tree of the dimensioning configurations shown in the settings window: the configurations
    /// of the folder, by name, and the one selected.
    /// </summary>
    public class MainTreeViewModel
    {
        public MainTreeViewModel(string configurationsFolder, List<string> configurationNames)
        {
            ConfigurationsFolder = configurationsFolder;
            ConfigurationNames = configurationNames;
        }

        public string ConfigurationsFolder { get; }
        public List<string> ConfigurationNames { get; }
        public string SelectedConfigurationName { get; set; }
    }
}
