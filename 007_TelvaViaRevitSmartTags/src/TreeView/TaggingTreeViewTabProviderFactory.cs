/*
 * Builds the tabs shown for one tree node: one outer tab per tagging rule, each holding a
 * NestedTreeViewTabModel with a common-settings tab followed by one tab per TaggingDetails entry.
 * While it builds them it resolves the category used for filter lookup, moves stored filter GUIDs
 * onto the parameters available for that category, and initialises the three filters, which
 * changes the rules themselves. NestedTreeViewTabModel works out a header color from its details
 * tabs. TaggingTreeViewTabViewModel is the common tab wrapper, and its add and remove commands
 * pass the tab's Rule on to optional weak actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tallenex.Mui;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using TelvaVia.Common.Filtering.Implementations;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using System.ComponentModel;
using Prism.Mvvm;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using TelvaVia.Revit.WPFStyles.Base;
using TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces;
using System.Resources;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.Filtering;
using TelvaVia.Revit.WPFStyles.EventsHandlers.WeakAction;
using TelvaVia.Revit.Extentions;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    public class TaggingTreeViewTabProviderFactory
    {
        /// <summary>
        /// Each call makes new view models and runs the filter setup on the rules again. Labels
        /// count from 1, so three rules become the localized tag caption followed by " 1", " 2" and
        /// " 3".
        /// </summary>
        public IEnumerable<TaggingTreeViewTabViewModel> CreateTabProviders(IEnumerable<TaggingRule> rules)
        {
            var tabProviders = new List<TaggingTreeViewTabViewModel>();
            int tagsCount = 0;
            foreach (var rule in rules)
            {
                var nonNestedTreeTabs = CreateNonNestedRuleTabProviders(rule);
                string displayName = Localization.GetString("glCaptionTag") + " " + (tagsCount + 1);
                tabProviders.Add(new TaggingTreeViewTabViewModel(nonNestedTreeTabs, displayName)
                {
                    TAG = "DimensionsTabsInTab",
                    Rule = rule
                });
                tagsCount++;
            }
            return tabProviders;
        }

        private NestedTreeViewTabModel CreateNonNestedRuleTabProviders(TaggingRule rule)
        {
            // An INVALID category is replaced according to GroupId: groups 1, 2 and 3 get
            // -2009030, group 4 gets structural columns and group 6 gets structural framing. Any
            // other group stays INVALID. For example, INVALID with GroupId 6 gives
            // OST_StructuralFraming. Only the local value changes; rule.Category is left as it
            // was.
            int cat = rule.Category;
            cat = (cat == (int)BuiltInCategory.INVALID && (rule.GroupId == 1 || rule.GroupId == 3 || rule.GroupId == 2)) ? -2009030 : cat;
            cat = (cat == (int)BuiltInCategory.INVALID && rule.GroupId == 4) ? (int)BuiltInCategory.OST_StructuralColumns : cat;
            cat = (cat == (int)BuiltInCategory.INVALID && rule.GroupId == 6) ? (int)BuiltInCategory.OST_StructuralFraming : cat;

            var availFilterParams = SmartTagsConfigManager.TaggingAvailableFilterParametersProviderByCategory(cat);
            var tabsProviders = new NestedTreeViewTabModel()
            {
            };

            // When no parameters are available for the category, the filters are neither remapped
            // nor initialised.
            if (availFilterParams != null)
            {
                var availFilterParamsList = availFilterParams;

                // Remapping runs only while Filter1 is null; once the filters have been
                // initialised it is skipped.
                if (rule.CommonSettings.Filter1 is null)
                {
                    foreach (var instptr in rule.CommonSettings.Filters.Filters)
                    {
                        // A stored GUID that is not among the available parameters is cut from its
                        // last "Type" or "Instance" onward, and that tail is matched against the
                        // endings of the available GUIDs. For example, "abcInstanceWidth" gives
                        // the tail "InstanceWidth", which matches "xyzInstanceWidth". If nothing
                        // matches, or neither word is found, the GUID is left unchanged.
                        if (!availFilterParamsList.Any(x => x.Guid == instptr.FilterByGuid))
                        {
                            var instptrType = "Instance";
                            if (instptr.FilterByGuid.Contains("Type"))
                            {
                                instptrType = "Type";
                            }
                            var textGuid = instptr.FilterByGuid;
                            var firstInst = textGuid.LastIndexOf(instptrType);
                            if (firstInst != -1)
                            {
                                var valAfterType = textGuid.Substring(firstInst);
                                var newFilter = availFilterParamsList.FirstOrDefault(x => x.Guid.EndsWith(valAfterType));
                                if (newFilter != null)
                                {
                                    instptr.FilterByGuid = newFilter.Guid;
                                }
                            }
                        }
                    }

                    rule.CommonSettings.InitFilters(cat);
                }

                // The same available parameter list is given to all three filters.
                rule.CommonSettings.Filter1.Init(availFilterParamsList);
                rule.CommonSettings.Filter2.Init(availFilterParamsList);
                rule.CommonSettings.Filter3.Init(availFilterParamsList);
            }

            // The common settings tab always comes first in the nested list, and the details tabs
            // follow in TaggingDetails order.
            var tabProvider = new TaggingTreeViewTabViewModel(rule.CommonSettings, Localization.GetString("globalCaptionCommonSettings"));
            tabProvider.TAG = "TaggingRuleCommonSettings";
            tabsProviders.Add(tabProvider);

            foreach (var taggingDetails in rule.TaggingDetails)
            {
                var detailsTabProvider = new TaggingTreeViewTabViewModel(taggingDetails, TreeViewTabProviderFactory.GetName(rule, taggingDetails.ViewType));
                // Writes the generated tab label back into the model, so each TaggingDetails name
                // follows its tab caption.
                taggingDetails.Name = detailsTabProvider.DisplayName;
                detailsTabProvider.TAG = "TaggingRuleDetailsView";
                tabsProviders.Add(detailsTabProvider);
            }

            return tabsProviders;
        }

        /// <summary>
        /// List of inner tabs that also raises change notifications; it becomes the Data of each
        /// outer tab.
        /// </summary>
        public class NestedTreeViewTabModel : List<TaggingTreeViewTabViewModel>, INotifyPropertyChanged
        {
            private CustomTabControlHeaderColor _customTabHeaderColor;

            public CustomTabControlHeaderColor CustomTabHeaderColor
            {
                get { return _customTabHeaderColor; }
                set
                {
                    _customTabHeaderColor = value;
                    OnPropertyChanged(nameof(CustomTabHeaderColor));
                }

            }
            /// <summary>
            /// The bool argument is not read. The first details tab, in list order, whose color is
            /// not Default sets the header color, so details colored Default, A and B give A. If
            /// none has a color, the header goes back to Default. An exception keeps the old color,
            /// and PropertyChanged is raised afterwards in any case.
            /// </summary>
            public void TaggingSettingChanged(bool value)
            {
                try
                {
                    var firstNonDefaultCustomTabHeaderColor = CustomTabControlHeaderColor.Default;
                    foreach (var tabProvider in this)
                    {
                        var taggingDetails = (tabProvider.Data as TaggingDetails);
                        if (taggingDetails != null)
                        {
                            if (taggingDetails.CustomTabHeaderColor != CustomTabControlHeaderColor.Default)
                            {
                                firstNonDefaultCustomTabHeaderColor = taggingDetails.CustomTabHeaderColor;
                                break;
                            }
                        }
                    }

                    CustomTabHeaderColor = firstNonDefaultCustomTabHeaderColor;
                }
                catch { }
                OnPropertyChanged(nameof(CustomTabHeaderColor));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// With no argument, CallerMemberName supplies the calling member's name.
            /// </summary>
            public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Common tab wrapper: Data holds a NestedTreeViewTabModel, the rule's common settings or a
    /// TaggingDetails, and TAG tells these kinds apart.
    /// </summary>
    public class TaggingTreeViewTabViewModel : ViewModelBaseForDetails, ITreeViewTabProvider
    {
        public TaggingTreeViewTabViewModel(object data, string displayName)
        {
            Data = data;
            DisplayName = displayName;
            Initialize();
        }

        public object Data { get; set; }
        public string DisplayName { get; set; }
        public bool IsVisible { get; set; }
        public string TabInnerImage { get; set; }
        public string TabOutterImage { get; set; }
        public string TAG { get; set; }
        public bool ShowNotificationCircle { get; set; }

        public WeakAction<TaggingRule> AddTabAction { get; set; }
        public WeakAction<TaggingRule> RemoveTabAction { get; set; }

        private ICommand _addTabCommand;
        public ICommand AddTabCommand
        {
            get
            {
                // The command is created the first time it is read and can be replaced through the
                // setter. It ignores its parameter and does nothing while AddTabAction is unset.
                _addTabCommand = _addTabCommand ?? new RelayCommandWithRS(param => AddTab(param));
                return _addTabCommand;
            }

            set
            {
                _addTabCommand = value;
            }
        }

        private ICommand _removeTabCommand;
        public ICommand RemoveTabCommand
        {
            get
            {
                // Same pattern as AddTabCommand: it passes Rule to RemoveTabAction and does
                // nothing while that action is unset.
                _removeTabCommand = _removeTabCommand ?? new RelayCommandWithRS(param => RemoveTab(param));
                return _removeTabCommand;
            }

            set
            {
                _removeTabCommand = value;
            }
        }

        public TaggingRule Rule { get; set; }

        private void AddTab(object o)
        {
            AddTabAction?.Execute(Rule);
        }

        private void RemoveTab(object o)
        {
            RemoveTabAction?.Execute(Rule);
        }

        private void Initialize()
        {
            IsVisible = true;
        }
    }
}
