using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Prism.Events;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// Shows the dimensioning configurations given (or all in the folder) in the tree configuration
    /// window's comboBox, on the one named, else the first, and edits the one chosen there through its
    /// tree view model; OK saves them, and closing the window clears the cache, so after Cancel the next
    /// reader gets what is on disk.
    /// </summary>
    public static class TMainWindow2SmartAssembliesShower
    {
        public static bool? ShowSmartAssemblies(string title, Document document, string helpUrl, bool modeless, BitmapImage icon, string activeConfigurationName, Tuple<List<SmartAssembliesSettingsVM>, int> configurations)
        {
            List<SmartAssembliesSettingsVM> list = configurations?.Item1 ?? SmartAssembliesCache.GetAllDimensioningConfigsFull(document);
            if (list.Count == 0)
            {
                list.Add(SmartAssembliesSettingsVM.GetConfig());
            }
            SmartAssembliesSettingsVM chosen = list.FirstOrDefault(c => c.ConfigurationName == activeConfigurationName) ?? list[0];
            var window = new TreeConfigMainWindow("3B8E5D21-7C4F-4A96-B0D3-9F1E6A2C8B47", false) { Title = title, Icon = icon, Width = 700, Height = 500, Tag = helpUrl };
            TreeConfigWindowHelper.SetTemplateDictionaries(window);
            var treeViewModel = new SmartAssembliesTreeWindowVM(chosen, new EventAggregator()) { RDOC = new WPF_DOC_HACk(document) };
            window.DataContext = treeViewModel;
            window.listBox.DisplayMemberPath = nameof(TreeViewNodeProvider.DisplayName);
            window.listBox.ItemsSource = treeViewModel.TreeNodes;
            window.Settings = treeViewModel.SAS;
            window.comboBox.Visibility = System.Windows.Visibility.Visible;
            window.comboBox.DisplayMemberPath = nameof(SmartAssembliesSettingsVM.ConfigurationName);
            window.comboBox.ItemsSource = list;
            window.comboBox.SelectedItem = chosen;
            window.comboBox.SelectionChanged += (s, e) => window.Settings = treeViewModel.SAS = (SmartAssembliesSettingsVM)window.comboBox.SelectedItem;
            window.Closed += (s, e) => SmartAssembliesCache.Clear();
            if (modeless)
            {
                window.Save = () => SmartAssembliesSettingsVM.Persist(list);
                window.Show();
                return null;
            }
            bool? result = window.ShowDialog();
            if (result == true)
            {
                SmartAssembliesSettingsVM.Persist(list);
            }
            return result;
        }
    }
}
