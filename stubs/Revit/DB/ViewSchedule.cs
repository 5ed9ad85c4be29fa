// Stand-in for the Revit API (Autodesk.Revit.DB.ViewSchedule).
namespace Autodesk.Revit.DB
{
    /// <summary>A schedule (ViewType Schedule) or material take-off (ViewType ColumnSchedule etc.) view.</summary>
    public class ViewSchedule : View { }
}
