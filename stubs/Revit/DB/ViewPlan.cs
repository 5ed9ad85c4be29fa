// Stand-in for the Revit API (Autodesk.Revit.DB.ViewPlan).
namespace Autodesk.Revit.DB
{
}
