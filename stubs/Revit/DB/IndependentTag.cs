// Stand-in for the Revit API (Autodesk.Revit.DB.IndependentTag): a tag of one element in a view.
using System;

namespace Autodesk.Revit.DB
{
    public class IndependentTag : Element
    {
        public XYZ TagHeadPosition { get; set; }
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }
        public ElementId TaggedLocalElementId { get; set; } = ElementId.InvalidElementId;

        public static IndependentTag Create(Document document, ElementId ownerViewId, Reference referenceToTag, bool addLeader,
            TagMode tagMode, TagOrientation tagOrientation, XYZ point)
        {
            var tagged = document.GetElement(referenceToTag) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The reference is not an element of the document.");
            // Material mode also gets a multi-category tag here, whereas in Revit
            // TM_ADDBY_MATERIAL makes a material tag.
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

        /// <summary>
        /// The tag head has a fixed size in model units here, whereas Revit's tag extent follows
        /// the tag family, its text and the view scale.
        /// </summary>
        public const double BoxWidth = 1.0, BoxHeight = 0.4;

        public LeaderEndCondition LeaderEndCondition { get; set; } = LeaderEndCondition.Attached;

        protected override BoundingBoxXYZ BoxInView(View view)
        {
            if (TagHeadPosition == null)
                return null;
            var owner = view ?? Document?.GetElement(OwnerViewId) as View;
            var right = owner?.RightDirection ?? XYZ.BasisX;
            var up = owner?.UpDirection ?? XYZ.BasisY;
            if (TagOrientation == TagOrientation.Vertical)
            {
                var t = right;
                right = up;
                up = t;
            }
            var a = TagHeadPosition - right * (BoxWidth / 2) - up * (BoxHeight / 2);
            var b = TagHeadPosition + right * (BoxWidth / 2) + up * (BoxHeight / 2);
            return new BoundingBoxXYZ
            {
                Min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)),
                Max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)),
            };
        }
    }
}
