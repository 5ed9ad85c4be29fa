// Stand-in for the Revit API (Autodesk.Revit.DB.LeaderEndCondition): how a tag's leader end is held.
namespace Autodesk.Revit.DB
{
    public enum LeaderEndCondition { Attached = 0, Free = 1 }
}
