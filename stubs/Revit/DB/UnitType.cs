// Stand-in for the Revit API (Autodesk.Revit.DB.UnitType).
namespace Autodesk.Revit.DB
{
    public enum UnitType { UT_Length }
}
