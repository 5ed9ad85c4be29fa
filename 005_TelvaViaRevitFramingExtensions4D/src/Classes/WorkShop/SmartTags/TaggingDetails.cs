using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Prism.Events;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// One tag of a rule for elements seen from one side (ViewType): the tag type, where the tag
    /// goes, its leader and orientation. A change of tag type is published as TaggingSettingChanged.
    /// </summary>
    public class TaggingDetails
    {
        private TaggingTemplate _taggingTemplate = new TaggingTemplate();

        public string Name { get; set; } = "";
        public ElementViewType ViewType { get; set; }

        public TaggingTemplate TaggingTemplate
        {
            get { return _taggingTemplate; }
            set
            {
                _taggingTemplate = value;
                EventAggregator.GetEvent<TaggingSettingChanged>().Publish(true);
            }
        }

        public PreferredTagPosition PreferredPosition { get; set; } = new PreferredTagPosition();
        public TagLeaderConfig LeaderConfig { get; set; } = new TagLeaderConfig();
        public TagOrientation TagOrientation { get; set; } = TagOrientation.Horizontal;

        [XmlIgnore]
        public IEventAggregator EventAggregator { get; private set; } = new EventAggregator();

        /// <summary>Details with a tag type show as WithTag; the others keep the default colour.</summary>
        [XmlIgnore]
        public CustomTabControlHeaderColor CustomTabHeaderColor =>
            TaggingTemplate?.TaggingGUID?.GUID != "-1" ? CustomTabControlHeaderColor.WithTag : CustomTabControlHeaderColor.Default;

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }
    }
}
