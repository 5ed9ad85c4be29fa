using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
        /// <summary>The parameter's number; null when the element lacks it or it has no value.</summary>
        public static double? GetParameterValueAsDoubleNullable(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element?.get_Parameter(parameter);
            return p != null && p.HasValue ? p.AsDouble() : (double?)null;
        }

        public static int? GetParameterValueAsIntegerOrNull(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element?.get_Parameter(parameter);
            return p != null && p.HasValue ? p.AsInteger() : (int?)null;
        }

        /// <summary>A Yes/No parameter's value: 1 is yes; no value is no.</summary>
        public static bool GetBoolFromIntegerValue(this int? value)
        {
            return value == 1;
        }
    }
}
