// Stand-in for the Revit API (Autodesk.Revit.DB.UnitUtils).
namespace Autodesk.Revit.DB
{
    public static class UnitUtils
    {
        public static double ConvertFromInternalUnits(double value, DisplayUnitType unit) =>
            unit == DisplayUnitType.DUT_MILLIMETERS ? value * 304.8 : value;
    }
}
