using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>
    /// A RoomTag seen through ITagElement: its head is its location point; room tags have no
    /// leader settings or orientation of their own, so those are kept here.
    /// </summary>
    public class TagRoom : ITagElement
    {
        private readonly RoomTag _tag;

        public TagRoom(RoomTag tag)
        {
            _tag = tag;
        }

        public bool HasLeader { get; set; }
        public LeaderEndCondition LeaderEndCondition { get; set; }
        public TagOrientation TagOrientation { get; set; }

        public XYZ TagHeadPosition
        {
            get { return (_tag.Location as LocationPoint)?.Point; }
            set
            {
                if (_tag.Location is LocationPoint point)
                {
                    point.Point = value;
                }
            }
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
