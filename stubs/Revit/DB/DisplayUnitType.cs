// Stand-in for the Revit API (Autodesk.Revit.DB.DisplayUnitType).
namespace Autodesk.Revit.DB
{
    public enum DisplayUnitType { DUT_MILLIMETERS, DUT_DECIMAL_FEET }
}
