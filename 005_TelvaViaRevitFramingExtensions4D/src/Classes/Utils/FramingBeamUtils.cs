using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Section sizes of a framing member, read from its type: "b" is the width across the
    /// member's facing, "h" the height.
    /// </summary>
    public static class FramingBeamUtils
    {
        public const string WidthParameter = "b";
        public const string HeightParameter = "h";

        public static double GetH(FamilyInstance element)
        {
            return GetTypeValue(element.Symbol, HeightParameter);
        }

        public static double GetB(FamilyInstance element)
        {
            return GetTypeValue(element.Symbol, WidthParameter);
        }

        public static double GetTypeValue(FamilySymbol symbol, string name)
        {
            Parameter p = symbol?.LookupParameter(name);
            return p == null ? 0 : p.AsDouble();
        }
    }
}
