/*
 * View model for the tagging rule tree window: it turns the rules of a TaggingConfiguration into
 * tree nodes, keeps the window's list box selection in step with SelectedRule, and talks to the
 * rest of the program only through the Prism event aggregator. The constructor sets its fields and
 * then runs Initialize, which subscribes to configuration and details-order events, hooks the
 * selection publisher, creates an empty node collection and binds the list box. A configuration
 * change rebuilds every node and republishes the flattened rule order. A details-order change
 * rebuilds the outer tabs of the selected node in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallenex.Mui;
using TelvaVia.Common.ValueProviders.Implementations;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Events;
using TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule;
using TelvaVia.Revit.WPFStyles.ObservableCollections;
using Autodesk.Revit.UI;
using TelvaVia.CommonControls.UI.TreeConfiguration;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Binding = System.Windows.Data.Binding;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.Filtering;
using TelvaVia.CommonControls.Filtering;
using TelvaVia.Common.Filtering.Implementations;
using TelvaVia.Revit.WPFStyles.EventsHandlers.WeakAction;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces;
using System.Resources;
using System.Reflection;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Runtime.CompilerServices;
using TelvaVia.Revit.WPFStyles.Base;
using Prism.Events;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    public class TaggingTreeViewModel : ViewModelFirstBase<TreeConfigMainWindow>
    {
        readonly TaggingTreeViewTabProviderFactory _treeViewTabProviderFactory;
        readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Chooses each node's image from the first rule of its group.
        /// </summary>
        readonly IValueProvider<IRuleTaggingMeasure, string> _imagePathProvider;


        readonly UIApplication _uiApp;

        /// <summary>
        /// Initialize runs last because the handlers it subscribes read the fields assigned above.
        /// </summary>
        public TaggingTreeViewModel(TreeConfigMainWindow view,IEventAggregator eventAggregator, UIApplication uiApp) : base(view)
        {
            _treeViewTabProviderFactory = new TaggingTreeViewTabProviderFactory();
            _eventAggregator = eventAggregator;
            _uiApp = uiApp;
            _imagePathProvider = new TaggingRuleNodeImagePathProvider();

            Initialize();
        }

        private TreeViewNodeProvider _selectedRule;
        /// <summary>
        /// The setter raises PropertyChanged first, which publishes TaggingRuleChangeEvent through
        /// the handler from InitializeHandlers, and only then refreshes the nested tab header
        /// colors.
        /// </summary>
        public TreeViewNodeProvider SelectedRule
        {
            get
            {
                return _selectedRule;
            }
            set
            {
                _selectedRule = value;
                OnPropertyChanged(nameof(SelectedRule));
                RebindNestedTabColor(value);
            }
        }

        /// <summary>
        /// Acts only when the node's first tab holds a NestedTreeViewTabModel, which is what
        /// TaggingTreeViewTabProviderFactory puts there. For each nested model it recomputes the
        /// header color at once, then subscribes the model to each details tab's
        /// TaggingSettingChanged event. Unsubscribing before subscribing keeps a node that is
        /// selected again and again from collecting duplicate handlers. Any exception leaves the
        /// colors as they were.
        /// </summary>
        private void RebindNestedTabColor(TreeViewNodeProvider selectedRule)
        {
            try
            {
                if(selectedRule?.TabsProvider?.FirstOrDefault().Data is TaggingTreeViewTabProviderFactory.NestedTreeViewTabModel)
                {
                    foreach (var tab in selectedRule.TabsProvider)
                    {
                        var nestedTabModel = (tab.Data as TaggingTreeViewTabProviderFactory.NestedTreeViewTabModel);

                        if (nestedTabModel != null)
                        {
                            nestedTabModel.TaggingSettingChanged(true);

                            foreach (var detailsTab in nestedTabModel)
                            {
                                var taggingDetails = detailsTab.Data as TaggingDetails;
                                if (taggingDetails != null)
                                {
                                    taggingDetails.EventAggregator.GetEvent<TaggingSettingChanged>().Unsubscribe(nestedTabModel.TaggingSettingChanged);
                                    taggingDetails.EventAggregator.GetEvent<TaggingSettingChanged>().Subscribe(nestedTabModel.TaggingSettingChanged);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Nodes built by CreateTabProvider carry a TaggingRuleWrapper in Data; the cast requires a
        /// non-null SelectedRule.
        /// </summary>
        public TaggingRuleWrapper SelectedTaggingRule
        {
            get
            {
                return (TaggingRuleWrapper)SelectedRule.Data;    
            }
        }

        public TreeWindowVM TreeNodeViewModel { get; private set; }

        /// <summary>
        /// Handler for TaggingConfigurationChangeEvent. It rebuilds the nodes, stores the
        /// configuration name as the last selected one, announces the new nodes with a payload-free
        /// TreeNodesChangeEvent, and then publishes the rule order; errors in that last step are
        /// swallowed.
        /// </summary>
        private void ChangeTaggingRule(TaggingConfigurationWrapper taggingConfiguration)
        {
            UpdateTreeNodes(taggingConfiguration.Model);
            SmartTagsConfigManager.LastSelectedTaggingConfigName = taggingConfiguration.Name;

            _eventAggregator.GetEvent<TreeNodesChangeEvent>().Publish();

            try
            {
                var taggingRules = GetTaggingRulesFromTreeNodes();
                _eventAggregator.GetEvent<TaggingRulesOrderChangeEvent>().Publish(taggingRules);
            }
            catch { }
        }

        /// <summary>
        /// Flattens every node's tabs, in tree order, into the rule each tab holds, so the
        /// published sequence gives the order of the rules across all nodes. The query is lazy, so
        /// it runs only when a subscriber enumerates it.
        /// </summary>
        private IEnumerable<TaggingRule> GetTaggingRulesFromTreeNodes()
        {
            return TreeNodeViewModel.TreeNodes.SelectMany(node => node.TabsProvider.Select(tp => (tp as TaggingTreeViewTabViewModel).Rule));
        }

        /// <summary>
        /// Rules are grouped by the text of Category followed by the text of GroupId, so category
        /// -2001320 with group 4 gives the key "-20013204". GroupBy keeps groups in the order their
        /// first rule appears. The order-change handler is taken off the old collection and put on
        /// the new one, so only the live collection reports added nodes.
        /// </summary>
        public void UpdateTreeNodes(TaggingConfiguration configuration)
        {
            TreeNodeViewModel.TreeNodes.CollectionChanged -= TreeNodeOrderChanged;
            List<TreeViewNodeProvider> nodes = new List<TreeViewNodeProvider>();
            foreach (var taggingRule in configuration.TaggingRules.GroupBy(x => x.Category.ToString() + x.GroupId.ToString()))
            {
                var tabProvider = CreateTabProvider(taggingRule);
                nodes.Add(tabProvider);
            }

            TreeNodeViewModel.TreeNodes = new ObservableCollectionEx<TreeViewNodeProvider>(nodes);
            TreeNodeViewModel.TreeNodes.CollectionChanged += TreeNodeOrderChanged;
        }

        /// <summary>
        /// GroupBy never yields an empty group, so the first rule always exists and supplies the
        /// node name and image. Data wraps every rule of the group, and the factory makes one outer
        /// tab per rule.
        /// </summary>
        private TreeViewNodeProvider CreateTabProvider(IEnumerable<TaggingRule> rules)
        {
            var firstRule = rules.FirstOrDefault();
            var tabProviders = new ObservableCollectionEx<ITreeViewTabProvider>(_treeViewTabProviderFactory.CreateTabProviders(rules));
            var imagePath = _imagePathProvider.Provide(firstRule);
            return new TreeViewNodeProvider(rules.FirstOrDefault().Name, tabProviders, "")
            {
                Data = new TaggingRuleWrapper(rules.ToList()),
                ShowNotificationCircle = false,
                ImageResourceName = imagePath

            };
        }

        public void ReorderTabProviders()
        {
            ReorderTabProviders(1);
        }

        /// <summary>
        /// Rebuilds fresh tab view models from the selected node's rules, then writes them into the
        /// node's existing collection from startFrom on, replacing or appending, and removes
        /// surplus tabs from the end. Tabs below startFrom keep their existing objects. Example
        /// with startFrom 1, three existing tabs and two rebuilt: index 1 is replaced and index 2
        /// is removed. Changing the collection in place keeps the same instance that the node
        /// already holds.
        /// </summary>
        public void ReorderTabProviders(int startFrom = 1)
        {
            var tabProviders = new ObservableCollectionEx<ITreeViewTabProvider>(_treeViewTabProviderFactory.CreateTabProviders(SelectedTaggingRule.GetRules()));

            for (int i = startFrom; i < tabProviders.Count(); i++)
            {
                if (SelectedRule.TabsProvider.Count > i)
                {
                    SelectedRule.TabsProvider[i] = tabProviders[i];
                }
                else
                {
                    SelectedRule.TabsProvider.Add(tabProviders[i]);
                }
            }

            if (tabProviders.Count() < SelectedRule.TabsProvider.Count)
            {
                for (int i = SelectedRule.TabsProvider.Count - 1; i >= tabProviders.Count(); i--)
                {
                    SelectedRule.TabsProvider.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Only an Add republishes the flattened rule order; Remove, Move, Replace and Reset
        /// publish nothing.
        /// </summary>
        private void TreeNodeOrderChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                var taggingRules = GetTaggingRulesFromTreeNodes();
                _eventAggregator.GetEvent<TaggingRulesOrderChangeEvent>().Publish(taggingRules);
            }
        }

        private void Initialize()
        {
            SubscribeEvents();
            InitializeHandlers();
            InitializeTreeNodes();
            InitializeView();
        }

        private void SubscribeEvents()
        {
            _eventAggregator.GetEvent<TaggingConfigurationChangeEvent>().Subscribe(ChangeTaggingRule);
            _eventAggregator.GetEvent<TaggingDetailsOrderChangeEvent>().Subscribe(ReorderTabProviders);
        }

        /// <summary>
        /// Publishes on every assignment of a non-null SelectedRule, including assigning the node
        /// that is already selected.
        /// </summary>
        private void InitializeHandlers()
        {          
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SelectedRule) && SelectedRule!=null)
                {
                    _eventAggregator.GetEvent<TaggingRuleChangeEvent>().Publish(SelectedTaggingRule);
                }
            };
        }

        /// <summary>
        /// Starts with an empty collection so that the first UpdateTreeNodes has a non-null
        /// collection to detach its handler from; this first collection never gets the order-change
        /// handler.
        /// </summary>
        private void InitializeTreeNodes()
        {          
            TreeNodeViewModel = new TreeWindowVM();
            TreeNodeViewModel.TreeNodes = new ObservableCollectionEx<TreeViewNodeProvider>();
        }

        /// <summary>
        /// SelectedItem binds two-way by default, so a selection in the list box writes
        /// SelectedRule, and setting SelectedRule in code moves the list box selection.
        /// </summary>
        private void InitializeView()
        {
            var selectedRuleBinding = new Binding
            {
                Source = this,
                Path = new System.Windows.PropertyPath(nameof(SelectedRule))
            };
            System.Windows.Data.BindingOperations.SetBinding(View.listBox, Selector.SelectedItemProperty, selectedRuleBinding);
        }
    }
}
