using System.Globalization;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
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
    }
}
