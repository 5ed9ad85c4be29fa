/*
 * Ties the tree configuration window to the two view models it is handed: the list box shows the
 * rule tree's nodes through a binding, and the combo box lists the configurations and writes the
 * chosen one back to the picker. All of the wiring happens in the constructor; ShowView then runs
 * the window modally.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Prism.Events;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    /// <summary>
    /// The tagging configuration window: the rule tree (the window lists its nodes) and the
    /// configuration picker; the configurations are saved when the window is closed with OK.
    /// </summary>
    public class TaggingMainTreeViewModel
    {
        private readonly TreeConfigMainWindow _view;

        public TaggingMainTreeViewModel(TreeConfigMainWindow view, IEventAggregator eventAggregator, TaggingTreeViewModel treeViewModel,
            TaggingTreeConfigurationSelectionViewModel configurationSelectionViewModel)
        {
            _view = view;
            TreeViewModel = treeViewModel;
            ConfigurationSelectionViewModel = configurationSelectionViewModel;
            _view.DataContext = this;
            _view.listBox.DisplayMemberPath = nameof(TreeViewNodeProvider.DisplayName);
            // This is a binding rather than a copy: the path TreeNodeViewModel.TreeNodes is
            // followed on treeViewModel, so the list tracks that property instead of a snapshot
            // taken here.
            _view.listBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TaggingTreeViewModel.TreeNodeViewModel) + "." + nameof(TreeWindowVM.TreeNodes)) { Source = treeViewModel });
            _view.comboBox.Visibility = System.Windows.Visibility.Visible;
            _view.comboBox.DisplayMemberPath = nameof(BusinessLogic.Model.Rule.TaggingConfigurationWrapper.Name);
            _view.comboBox.ItemsSource = configurationSelectionViewModel.Configurations;
            // TwoWay, so picking an entry sets SelectedConfiguration, whose setter publishes the
            // change for the rule tree; the entry chosen in that view model's constructor appears
            // selected when the binding first reads it.
            _view.comboBox.SetBinding(ComboBox.SelectedItemProperty, new Binding(nameof(TaggingTreeConfigurationSelectionViewModel.SelectedConfiguration)) { Source = configurationSelectionViewModel, Mode = BindingMode.TwoWay });
        }

        public TaggingTreeViewModel TreeViewModel { get; }
        public TaggingTreeConfigurationSelectionViewModel ConfigurationSelectionViewModel { get; }

        public bool ShowView()
        {
            // ShowDialog returns a nullable bool and only true counts, so closing the window
            // without OK also skips saving.
            var result = _view.ShowDialog() == true;
            if (result)
            {
                ConfigurationSelectionViewModel.SaveAll();
            }
            return result;
        }
    }
}
