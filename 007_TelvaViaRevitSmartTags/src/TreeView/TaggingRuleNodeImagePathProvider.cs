using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces;

namespace TelvaVia.Revit.SmartTags.TreeView
{
    /// <summary>
    /// The image of a rule's tree node: by its category ("Images/Category_-2001320.png") or, for a
    /// rule without a category, by its group ("Images/Group_6.png").
    /// </summary>
    public class TaggingRuleNodeImagePathProvider : IValueProvider<IRuleTaggingMeasure, string>
    {
        public const string ImagesPath = "Images/";

        public string Provide(IRuleTaggingMeasure rule)
        {
            if (rule == null)
            {
                return null;
            }
            return rule.Category != (int)BuiltInCategory.INVALID
                ? $"{ImagesPath}Category_{rule.Category}.png"
                : $"{ImagesPath}Group_{rule.GroupId}.png";
        }
    }
}
