using System;
using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>A named set of tagging rules, saved as one file; views point at it by its ID.</summary>
    public class TaggingConfiguration
    {
        public Guid ID { get; set; } = Guid.NewGuid();
        public string ConfigurationName { get; set; } = "";

        /// <summary>The configuration's name, as the wrappers and the tree read it.</summary>
        public string Name
        {
            get { return ConfigurationName; }
            set { ConfigurationName = value; }
        }

        public List<TaggingRule> TaggingRules { get; set; } = new List<TaggingRule>();
    }
}
