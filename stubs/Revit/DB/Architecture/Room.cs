// Stand-in for the Revit API (Autodesk.Revit.DB.Architecture.Room, RoomTag) and LinkElementId: a room
// and the tag Document.Create.NewRoomTag places for it.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
    }
}
