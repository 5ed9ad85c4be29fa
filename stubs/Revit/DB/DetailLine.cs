// Stand-in for the Revit API (Autodesk.Revit.DB.DetailLine).
namespace Autodesk.Revit.DB
{
    public class DetailLine : DetailCurve { }
}
