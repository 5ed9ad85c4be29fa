using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.CommonControls.Filtering;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The settings all details of a rule share: the saved filters (Filters) and, once the editor
    /// has set them up, the three filter pickers that edit the first three of them.
    /// </summary>
    public class TaggingRuleCommonSettings
    {
        public TypesFilterPersistance Filters { get; set; } = new TypesFilterPersistance();

        [XmlIgnore]
        public FilterSelector Filter1 { get; set; }
        [XmlIgnore]
        public FilterSelector Filter2 { get; set; }
        [XmlIgnore]
        public FilterSelector Filter3 { get; set; }

        /// <summary>Makes sure three saved filters exist and binds one picker to each.</summary>
        public void InitFilters(int category)
        {
            while (Filters.Filters.Count < 3)
            {
                Filters.Filters.Add(new FilterInstancePersistance());
            }
            Filter1 = new FilterSelector(Filters.Filters[0]);
            Filter2 = new FilterSelector(Filters.Filters[1]);
            Filter3 = new FilterSelector(Filters.Filters[2]);
        }
    }
}
