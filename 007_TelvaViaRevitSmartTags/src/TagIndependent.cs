/*
 * Adapts a Revit IndependentTag to ITagElement by passing every read and write straight to the
 * tag, so moving the head or switching the leader on changes the tag in the model itself.
 */
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>An IndependentTag seen through ITagElement.</summary>
    public class TagIndependent : ITagElement
    {
        private readonly IndependentTag _tag;

        public TagIndependent(IndependentTag tag)
        {
            _tag = tag;
        }

        public bool HasLeader
        {
            get { return _tag.HasLeader; }
            set { _tag.HasLeader = value; }
        }

        public LeaderEndCondition LeaderEndCondition
        {
            get { return _tag.LeaderEndCondition; }
            set { _tag.LeaderEndCondition = value; }
        }

        /// <summary>
        /// Unlike TagRoom, which keeps the leader settings and orientation only in the wrapper,
        /// each property here reads and writes the tag.
        /// </summary>
        public XYZ TagHeadPosition
        {
            get { return _tag.TagHeadPosition; }
            set { _tag.TagHeadPosition = value; }
        }

        public TagOrientation TagOrientation
        {
            get { return _tag.TagOrientation; }
            set { _tag.TagOrientation = value; }
        }

        public ElementId ChangeTypeId(ElementId typeId)
        {
            return _tag.ChangeTypeId(typeId);
        }

        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            return _tag.get_BoundingBox(view);
        }

        public Element GetElement()
        {
            return _tag;
        }
    }
}
