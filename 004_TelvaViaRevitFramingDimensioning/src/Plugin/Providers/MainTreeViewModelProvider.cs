using System.IO;
using System.Windows;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Adds the shared pieces of the tree windows' view models, and builds the configurations tree of a tool from the configuration files (*.xml) of its folder,
    /// anew on each call; the given configuration (else the folder's one in use) is selected. With createFolder a
    /// missing folder is made, so an empty tree can be filled.
    /// </summary>
    public class MainTreeViewModelProvider : IValueProvider<MainTreeViewModel>
    {
        public const string PlusMinusTabKey = "PlusMinusTab";

        /// <summary>Gives the window the dictionary of the tabs that can be added and removed (plus/minus tabs).</summary>
        public static void InjectPlusMinusTabDictionary(TreeConfigMainWindow window)
        {
            if (!window.Resources.Contains(PlusMinusTabKey))
            {
                window.Resources.Add(PlusMinusTabKey, new ResourceDictionary());
            }
        }

        private readonly ItemsProvider _itemsProvider;
        private readonly string _selectedConfigurationName;
        private readonly IMessenger _messenger;
        private readonly bool _createFolder;

        public MainTreeViewModelProvider(ItemsProvider itemsProvider, string selectedConfigurationName, IMessenger messenger, bool createFolder)
        {
            _itemsProvider = itemsProvider;
            _selectedConfigurationName = selectedConfigurationName;
            _messenger = messenger ?? itemsProvider.Messenger;
            _createFolder = createFolder;
        }

        public MainTreeViewModel Provide()
        {
            string folder = _itemsProvider.ConfigurationsPath;
            if (!Directory.Exists(folder))
            {
                if (!_createFolder)
                {
                    _messenger?.ShowError("The configurations folder " + folder + " does not exist.", "Smart Dimensions");
                    return null;
                }
                Directory.CreateDirectory(folder);
            }
            var names = SmartDimensionConfigurationRepository.ConfigurationNames(folder);
            return new MainTreeViewModel(folder, names)
            {
                SelectedConfigurationName = names.Contains(_selectedConfigurationName) ? _selectedConfigurationName : SmartDimensionConfigurationRepository.ConfigurationInUse(folder),
            };
        }
    }
}
