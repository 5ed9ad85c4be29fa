// Stand-in for the Revit API (Autodesk.Revit.DB.IndependentTag), the members the smart tags use: the
// leader end, creation with a tag type, and the tag's box in its view (1.0 x 0.4 around the head,
// turned for vertical tags).
using System;

namespace Autodesk.Revit.DB
{
    public partial class IndependentTag
    {
        public const double BoxWidth = 1.0, BoxHeight = 0.4;

        public LeaderEndCondition LeaderEndCondition { get; set; } = LeaderEndCondition.Attached;

        public static IndependentTag Create(Document document, ElementId symbolId, ElementId ownerViewId, Reference referenceToTag,
            bool addLeader, TagOrientation tagOrientation, XYZ point)
        {
            var tag = Create(document, ownerViewId, referenceToTag, addLeader, TagMode.TM_ADDBY_CATEGORY, tagOrientation, point);
            var symbol = document.GetElement(symbolId) as FamilySymbol;
            tag.TypeId = symbolId;
            tag.Category = symbol?.Family?.FamilyCategory ?? tag.Category;
            return tag;
        }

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
