using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>Places independent tags.</summary>
    public static class IndependentTagUtils
    {
        /// <summary>Tags the element in the view at the point, with the tag type Revit uses for its category.</summary>
        public static IndependentTag CreateTag(Document doc, View view, Element element, bool addLeader, TagMode tagMode,
            TagOrientation tagOrientation, XYZ point)
        {
            return IndependentTag.Create(doc, view.Id, new Reference(element), addLeader, tagMode, tagOrientation, point);
        }
    }
}
