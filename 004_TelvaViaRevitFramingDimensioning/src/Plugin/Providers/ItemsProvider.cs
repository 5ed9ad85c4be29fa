using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>What a tool works with: the view it works in and where its messages go.</summary>
    public class ItemsProvider
    {
        public ItemsProvider(IValueProvider<View> viewProvider, IMessenger messenger)
        {
            ViewProvider = viewProvider;
            Messenger = messenger;
        }

        public IValueProvider<View> ViewProvider { get; }
        public IMessenger Messenger { get; }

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
