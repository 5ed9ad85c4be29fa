/*
 * Wraps one or several tagging rules for a tree view and keeps a header colour that shows whether
 * a wrapped rule has a tag family set. The list constructor gives every tagging detail of every
 * rule the same event aggregator and builds one child wrapper per rule around that aggregator.
 * Each wrapper subscribes to TaggingSettingChanged on its aggregator and recomputes its colour
 * when the event fires. GetRules returns the child models when children exist, otherwise the
 * single wrapped model.
 */
using TelvaVia.CollectionExtensions;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;


namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    public class TaggingRuleWrapper : ModelWrapper<TaggingRule>
    {
        private CustomTabControlHeaderColor _customListHeaderColor;
        /// <summary>
        /// Each instance starts with its own aggregator; the private constructor replaces it with
        /// the one passed in, so children of a list wrapper share the parent's aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = new EventAggregator();
        private TaggingRuleWrapper(TaggingRule model, IEventAggregator eventAggregator = null) : base(model)
        {
            if (eventAggregator != null)
                _eventAggregator = eventAggregator;
            InitializeColors();
        }

        public TaggingRuleWrapper(List<TaggingRule> models) : base(models.FirstOrDefault())
        {
            try
            {
                models.ForEachExt(x =>
                {
                    x.TaggingDetails.ForEachExt(y => y.SetEventAggregator(_eventAggregator));
                });
                // Child wrappers are built with the private constructor, so their
                // InnerTaggingRules stays null and their colour reflects only their own model.
                InnerTaggingRules = models.Select(x => new TaggingRuleWrapper(x, _eventAggregator)).ToList();
                // Runs after InnerTaggingRules is assigned, so the first colour computation
                // already considers the children.
                InitializeColors();
            }
            catch
            { }
        }

        public CustomTabControlHeaderColor CustomListHeaderColor
        {
            get { return _customListHeaderColor; }
            set
            {
                _customListHeaderColor = value;
                OnPropertyChanged();
            }
        }

        private void InitializeColors()
        {
            _eventAggregator.GetEvent<TaggingSettingChanged>().Subscribe(TaggingSettingChanged);
            SetTreeViewNodeColor();
        }

        private void SetTreeViewNodeColor()
        {
            CustomListHeaderColor = Model.HasAnyTagFamilySet() ? CustomTabControlHeaderColor.WithTag : CustomTabControlHeaderColor.WithoutTag;
            if (InnerTaggingRules != null)
            {
                // When children exist, their result overrides the colour from the wrapper's own
                // model; for example, if the own model has no tag family but one of three children
                // does, the header becomes WithTag.
                CustomListHeaderColor = InnerTaggingRules.Any(r => r.Model.HasAnyTagFamilySet()) ? CustomTabControlHeaderColor.WithTag : CustomTabControlHeaderColor.WithoutTag;
            }
        }

        private void TaggingSettingChanged(bool value)
        {
            SetTreeViewNodeColor();
        }

        public IEnumerable<TaggingRule> GetRules()
        {
            if (InnerTaggingRules != null)
            {
                return InnerTaggingRules.Select(x => x.Model);
            }
            return Model.OfOneExt();
        }
        public List<TaggingRuleWrapper> InnerTaggingRules { get; set; }

        public void AddRule(TaggingRule clonedRule)
        {
            try
            {
                // The rule is wrapped through the private constructor, so the new child keeps its
                // own freshly created aggregator. If InnerTaggingRules is null, the exception is
                // swallowed and nothing is added.
                InnerTaggingRules.Add(new TaggingRuleWrapper(clonedRule));
            }
            catch
            { }
        }

        public void RemoveRule(TaggingRule rule)
        {
            try
            {
                // Removes every child whose model equals the rule, so duplicates all go at once.
                InnerTaggingRules.RemoveAll(x => x.Model.Equals(rule));
            }
            catch
            { }
        }
    }
}
