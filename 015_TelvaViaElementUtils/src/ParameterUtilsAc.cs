using Autodesk.Revit.DB;
using System.Globalization;

namespace TelvaVia.ElementUtils
{
    public static class ParameterUtilsAc
    {
        /// <summary>The parameter's value; 0 when the element has none.</summary>
        public static double GetParameterValueAsDoubleNotNullable(this Element element, BuiltInParameter parameter)
        {
            return element.GetParameterValueAsDoubleNullable(parameter) ?? 0;
        }

        /// <summary>The element's Mark, "" when it has none.</summary>
        public static string GetMark(Element element)
        {
            return GetParameterValueString(element, BuiltInParameter.ALL_MODEL_MARK);
        }

        public static string GetParameterValueString(this Element element, BuiltInParameter parameter)
        {
            return ValueString(element?.get_Parameter(parameter));
        }

        public static string GetParameterValueString(Element element, string name)
        {
            return ValueString(GetParameter(element, name));
        }

        /// <summary>The value of the parameter of the element, or of its type when the element has none; "" when neither has it.</summary>
        public static string GetParameterValueInstaceOrTypeAsStringNotNullable(Element element, string name)
        {
            Parameter p = GetParameter(element, name) ?? GetParameter(element?.Document?.GetElement(element.GetTypeId()), name);
            return ValueString(p);
        }

        public static double GetParameterValueInstaceOrTypeAsDouble(Element element, string name)
        {
            Parameter p = GetParameter(element, name) ?? GetParameter(element?.Document?.GetElement(element.GetTypeId()), name);
            if (p == null || !p.HasValue)
                return 0;
            if (p.StorageType == StorageType.String)
                return double.TryParse(p.AsString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
            return p.AsDouble();
        }

        /// <summary>A yes/no parameter's value; false when it is missing.</summary>
        public static bool GetParameterValueAsBooleanNotNullable(Element element, BuiltInParameter parameter)
        {
            Parameter p = element?.get_Parameter(parameter);
            return p != null && p.HasValue && p.AsInteger() == 1;
        }

        /// <summary>Sets the element's parameter of that name; false when it has none or it can't be set.</summary>
        public static bool SetParameterValue(Element element, string name, double value)
        {
            Parameter p = GetParameter(element, name);
            if (p == null || p.IsReadOnly)
                return false;
            return p.StorageType == StorageType.String ? p.Set(value.ToString(CultureInfo.InvariantCulture)) : p.Set(value);
        }

        public static bool SetParameterValue(Element element, string name, string value)
        {
            Parameter p = GetParameter(element, name);
            return p != null && !p.IsReadOnly && p.StorageType == StorageType.String && p.Set(value);
        }

        private static string ValueString(Parameter p)
        {
            if (p == null || !p.HasValue)
                return "";
            return (p.StorageType == StorageType.String ? p.AsString() : p.AsValueString()) ?? "";
        }

        /// <summary>
        /// The family document's parameter of that name, null when the manager or the parameter is missing.
        /// </summary>
        public static FamilyParameter GetParameter(FamilyManager familyManager, string name)
        {
            if (familyManager == null || string.IsNullOrEmpty(name))
                return null;
            return familyManager.get_Parameter(name);
        }

        /// <summary>
        /// The element's own parameter of that name, null when the element or the parameter is missing.
        /// </summary>
        public static Parameter GetParameter(Element elem, string name)
        {
            if (elem == null || string.IsNullOrEmpty(name))
                return null;
            return elem.LookupParameter(name);
        }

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
    
        /// <summary>Sets the element's integer parameter; false when it lacks it or can't take the value.</summary>
        public static bool SetParameterValue(this Element element, BuiltInParameter parameter, int value)
        {
            Parameter p = element?.get_Parameter(parameter);
            return p != null && !p.IsReadOnly && p.Set(value);
        }

        /// <summary>A yes/no parameter of that name on the element, else on its type; false when neither has it.</summary>
        public static bool GetParameterValueAsBooleanNotNullableInstanceOrType(this Element element, string name)
        {
            Parameter p = element?.LookupParameter(name) ?? element?.Document?.GetElement(element.GetTypeId())?.LookupParameter(name);
            return p != null && p.HasValue && p.AsInteger() == 1;
        }
    }
}
