using Prism.Events;
using TelvaVia.CommonControls.UI.TreeConfiguration;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    /// <summary>
    /// The tagging configuration window: the rule tree and the configuration picker; the
    /// configurations are saved when the window is closed with OK.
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
        }

        public TaggingTreeViewModel TreeViewModel { get; }
        public TaggingTreeConfigurationSelectionViewModel ConfigurationSelectionViewModel { get; }

        public bool ShowView()
        {
            var result = _view.ShowDialog() == true;
            if (result)
            {
                ConfigurationSelectionViewModel.SaveAll();
            }
            return result;
        }
    }
}
