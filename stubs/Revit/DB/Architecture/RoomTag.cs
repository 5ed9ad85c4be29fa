// Stand-in for the Revit API (Autodesk.Revit.DB.Architecture.RoomTag).
namespace Autodesk.Revit.DB.Architecture
{
    public class RoomTag : Element
    {
        public ElementId TaggedLocalRoomId { get; set; } = ElementId.InvalidElementId;
    }
}
