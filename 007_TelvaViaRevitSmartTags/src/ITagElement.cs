/*
 * Lets callers read and set a tag's leader, head position and orientation, change its type, and
 * get its bounding box and element through one shape.
 */
using Autodesk.Revit.DB;

public interface ITagElement
{
    bool HasLeader { get; set; }
    LeaderEndCondition LeaderEndCondition { get; set; }
    XYZ TagHeadPosition { get; set; }
    ElementId ChangeTypeId(ElementId typeId);
    TagOrientation TagOrientation { get; set; }
    BoundingBoxXYZ get_BoundingBox(View A_0);
    Element GetElement();
}
