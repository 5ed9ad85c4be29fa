using System;

namespace Tallenex.Gui
{
    /// <summary>Conversions between Revit's internal units (feet, radians) and the units shown to the user.</summary>
    static class GuiUnits
    {
        public const double MetersPerFoot = 0.3048;
        public const double InchesPerFoot = 12.0;

        public static double RadiansToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        public static double FeetToMeters(double feet)
        {
            return feet * MetersPerFoot;
        }

        public static double FeetToInches(double feet)
        {
            return feet * InchesPerFoot;
        }
    }
}
