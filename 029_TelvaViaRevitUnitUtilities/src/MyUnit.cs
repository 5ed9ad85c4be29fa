using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.UnitUtilities
{
    /// <summary>
    /// Lengths of the Revit API (decimal feet) as the project shows them.
    /// </summary>
    public static class MyUnit
    {
        /// <summary>
        /// Whole millimetres in a metric project ("1200"); feet and whole inches in an imperial
        /// one ("3'-11\"").
        /// </summary>
        public static string ConvertLengthFromApiToVisibleStringValue(double lengthInFeet, Document doc)
        {
            if (doc != null && doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
            {
                var totalInches = (int)Math.Round(lengthInFeet * 12, MidpointRounding.AwayFromZero);
                return string.Format(CultureInfo.InvariantCulture, "{0}'-{1}\"", totalInches / 12, Math.Abs(totalInches % 12));
            }
            return Math.Round(lengthInFeet * 304.8, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
        }
    }
}
