// Stand-in for the Revit API (Autodesk.Revit.DB.Units, FormatOptions, UnitUtils, DisplayUnitType, UnitType): a
// project's length display unit (millimetres in a metric project, feet in an imperial one) and conversion to it.
namespace Autodesk.Revit.DB
{
    public class Units
    {
        private readonly DisplayUnit _system;
        public Units(DisplayUnit system) { _system = system; }
        public FormatOptions GetFormatOptions(UnitType unitType) =>
            new FormatOptions(_system == DisplayUnit.IMPERIAL ? DisplayUnitType.DUT_DECIMAL_FEET : DisplayUnitType.DUT_MILLIMETERS);
    }
}
