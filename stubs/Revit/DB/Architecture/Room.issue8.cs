// Stand-in for the Revit API (Autodesk.Revit.DB.Architecture.Room, RoomTag) and LinkElementId: a room
// and the tag Document.Create.NewRoomTag places for it.
namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : Element
    {
        public Room() { Category = Category.Of(BuiltInCategory.OST_Rooms); }
    }

    public partial class RoomTag : Element
    {
        public ElementId TaggedLocalRoomId { get; set; } = ElementId.InvalidElementId;
        public Room Room => Document?.GetElement(TaggedLocalRoomId) as Room;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class LinkElementId
    {
        public LinkElementId(ElementId hostElementId) { HostElementId = hostElementId; }
        public ElementId HostElementId { get; }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;

    public partial class Document
    {
        public RoomTag NewRoomTag(LinkElementId roomId, UV point, ElementId viewId)
        {
            var tag = new RoomTag { TaggedLocalRoomId = roomId.HostElementId, OwnerViewId = viewId };
            tag.Location = new LocationPoint(new XYZ(point.U, point.V, 0));
            document.AddNew(tag);
            return tag;
        }
    }
}
