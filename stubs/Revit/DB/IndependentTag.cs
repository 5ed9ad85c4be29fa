// Stand-in for the Revit API (Autodesk.Revit.DB.IndependentTag): a tag of one element in a view.
using System;

namespace Autodesk.Revit.DB
{
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }
    public enum TagOrientation { Horizontal, Vertical, AnyModelDirection }

    public partial class IndependentTag : Element
    {
        public XYZ TagHeadPosition { get; set; }
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }
        public ElementId TaggedLocalElementId { get; set; } = ElementId.InvalidElementId;

        public static IndependentTag Create(Document document, ElementId ownerViewId, Reference referenceToTag, bool addLeader,
            TagMode tagMode, TagOrientation tagOrientation, XYZ point)
        {
            var tagged = document.GetElement(referenceToTag) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The reference is not an element of the document.");
            var tag = new IndependentTag
            {
                OwnerViewId = ownerViewId,
                TaggedLocalElementId = tagged.Id,
                HasLeader = addLeader,
                TagOrientation = tagOrientation,
                TagHeadPosition = point,
                Category = Category.Of(tagMode == TagMode.TM_ADDBY_CATEGORY ? TagCategoryOf(tagged.Category) : BuiltInCategory.OST_MultiCategoryTags),
            };
            return document.AddNew(tag);
        }

        /// <summary>Stand-in: the tag category of a model category (OST_StructuralFraming -> OST_StructuralFramingTags, OST_Walls -> OST_WallTags).</summary>
        private static BuiltInCategory TagCategoryOf(Category category)
        {
            var name = category?.BuiltInCategory.ToString() ?? "";
            if (Enum.TryParse(name + "Tags", out BuiltInCategory c) || Enum.TryParse(name.TrimEnd('s') + "Tags", out c)) return c;
            return BuiltInCategory.OST_MultiCategoryTags;
        }
    }
}
