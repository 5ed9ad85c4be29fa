using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// Tags for one element category (Category), or, with Category -1, for one group of elements
    /// (GroupId): the filters that pick the elements and one TaggingDetails per view side.
    /// </summary>
    public class TaggingRule : IRuleTaggingMeasure
    {
        public string Name { get; set; } = "";
        public int Category { get; set; } = -1;
        public int GroupId { get; set; } = -1;
        public TaggingRuleCommonSettings CommonSettings { get; set; } = new TaggingRuleCommonSettings();
        public List<TaggingDetails> TaggingDetails { get; set; } = new List<TaggingDetails>();

        public bool HasAnyTagFamilySet()
        {
            return TaggingDetails.Any(x => x.TaggingTemplate.TaggingGUID.GUID != "-1");
        }

        /// <summary>
        /// The tag categories tried for an element category when no tag category is found by name;
        /// the multi-category tags come last for every category.
        /// </summary>
        public static BuiltInCategory[] GetCategoryTagFromCategory(int category)
        {
            switch ((BuiltInCategory)category)
            {
                case BuiltInCategory.OST_StructuralFraming:
                    return new[] { BuiltInCategory.OST_StructuralFramingTags, BuiltInCategory.OST_MultiCategoryTags };
                case BuiltInCategory.OST_StructuralColumns:
                    return new[] { BuiltInCategory.OST_StructuralColumnTags, BuiltInCategory.OST_MultiCategoryTags };
                case BuiltInCategory.OST_GenericModel:
                    return new[] { BuiltInCategory.OST_GenericModelTags, BuiltInCategory.OST_MultiCategoryTags };
                case BuiltInCategory.OST_Parts:
                    return new[] { BuiltInCategory.OST_PartTags, BuiltInCategory.OST_MultiCategoryTags };
                case BuiltInCategory.OST_Assemblies:
                    return new[] { BuiltInCategory.OST_AssemblyTags, BuiltInCategory.OST_MultiCategoryTags };
                case BuiltInCategory.OST_DetailComponents:
                    return new[] { BuiltInCategory.OST_DetailComponentTags, BuiltInCategory.OST_MultiCategoryTags };
                default:
                    return new[] { BuiltInCategory.OST_MultiCategoryTags };
            }
        }
    }
}
