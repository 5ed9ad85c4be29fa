/*
 * Wraps each configuration the repository returns, chooses the one to start with, and publishes
 * every non-null choice on the event aggregator. SaveAll later writes each wrapper's model back
 * through the same repository.
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    /// <summary>
    /// The configuration picker of the tagging window: lists the saved configurations and publishes
    /// the chosen one as TaggingConfigurationChangeEvent, so the rule tree shows it.
    /// </summary>
    public class TaggingTreeConfigurationSelectionViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly TaggingRepository _repository;
        private TaggingConfigurationWrapper _selectedConfiguration;

        public TaggingTreeConfigurationSelectionViewModel(TreeConfigMainWindow view, TaggingTreeViewModel treeViewModel,
            TaggingRepository repository, IEventAggregator eventAggregator)
        {
            _repository = repository;
            _eventAggregator = eventAggregator;
            // The wrappers are made once; the combo box shows this list and SaveAll walks it, so
            // edits made through these wrappers are what gets saved. An empty repository leaves
            // the list empty and the selection null.
            Configurations = repository.GetAll().Select(x => new TaggingConfigurationWrapper(x)).ToList();
            // The last chosen configuration is shown first when it still exists.
            SelectedConfiguration = Configurations.FirstOrDefault(x => x.Name == SmartTagsConfigManager.LastSelectedTaggingConfigName) ??
                                    Configurations.FirstOrDefault();
        }

        public List<TaggingConfigurationWrapper> Configurations { get; }

        public TaggingConfigurationWrapper SelectedConfiguration
        {
            get { return _selectedConfiguration; }
            set
            {
                // The value is stored before publishing, so a subscriber reading
                // SelectedConfiguration sees the new value. A null choice is stored but not
                // announced, so subscribers keep showing the previous configuration.
                _selectedConfiguration = value;
                if (value != null)
                {
                    // The constructor assigns through this setter, so the starting configuration
                    // is already published while the picker is being built.
                    _eventAggregator.GetEvent<TaggingConfigurationChangeEvent>().Publish(value);
                }
            }
        }

        public void SaveAll()
        {
            foreach (var configuration in Configurations)
            {
                _repository.Save(configuration.Model);
            }
        }
    }
}
