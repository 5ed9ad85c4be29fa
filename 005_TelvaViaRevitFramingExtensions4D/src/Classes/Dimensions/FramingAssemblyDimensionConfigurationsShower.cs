using System;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Tallenex.Mui;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions
{
    /// <summary>
    /// Shows the dimensioning configurations of framing assemblies; the host tool sets where their
    /// tree comes from.
    /// </summary>
    public static class FramingAssemblyDimensionConfigurationsShower
    {
        /// <summary>Makes the provider of the configurations tree, one per showing.</summary>
        public static Func<IValueProvider<MainTreeViewModel>> GetDimensioningViewModel { get; set; }

        /// <summary>
        /// Shows the tree the provider gives in the tree configuration window, on the configuration
        /// named (when the tree has it); modeless, or as a dialog whose result it returns. OK keeps
        /// the selected configuration as the one in use.
        /// </summary>
        public static bool? Show(IValueProvider<MainTreeViewModel> treeProvider, bool modeless, object activeConfiguration)
        {
            MainTreeViewModel tree = treeProvider?.Provide();
            if (tree == null) return false;
            if (tree.ConfigurationNames.Contains(activeConfiguration?.ToString())) tree.SelectedConfigurationName = activeConfiguration.ToString();
            var window = new TreeConfigMainWindow("6F0C2B7E-3D1A-4C59-9E8B-2A4D7C1F5B30", false) { Title = Localization.GetString("smartDimensions", "Smart Dimensions"), DataContext = tree };
            TreeConfigWindowHelper.SetTemplateDictionaries(window);
            MainTreeViewModelProvider.InjectPlusMinusTabDictionary(window);
            window.listBox.ItemsSource = tree.ConfigurationNames;
            window.listBox.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(MainTreeViewModel.SelectedConfigurationName)) { Source = tree, Mode = BindingMode.TwoWay });
            if (modeless)
            {
                window.Save = () => SmartDimensionConfigurationRepository.SetConfigurationInUse(tree.ConfigurationsFolder, tree.SelectedConfigurationName);
                window.Show();
                return null;
            }
            bool? result = window.ShowDialog();
            if (result == true)
            {
                SmartDimensionConfigurationRepository.SetConfigurationInUse(tree.ConfigurationsFolder, tree.SelectedConfigurationName);
            }
            return result;
        }
    }
}
