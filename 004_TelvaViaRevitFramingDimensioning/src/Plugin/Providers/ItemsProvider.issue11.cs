using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    public partial class ItemsProvider
    {
        /// <summary>
        /// A tool on the active view that shows its messages in task dialogs and reads its
        /// configurations from configurationsPath; defaultConfigurationsPath is the tools' own
        /// configurations folder, and canChangeConfigurationPaths lets the tool move them.
        /// </summary>
        public ItemsProvider(UIApplication uiApp, string configurationsPath, string defaultConfigurationsPath, bool canChangeConfigurationPaths)
            : this(new ActiveViewProvider(uiApp), new TaskDialogMessenger())
        {
            ConfigurationsPath = configurationsPath;
            ConfigurationPathsProvider = new ConfigurationPathsProvider(defaultConfigurationsPath, canChangeConfigurationPaths);
        }

        public string ConfigurationsPath { get; }

        public ConfigurationPathsProvider ConfigurationPathsProvider { get; }
    }
}
