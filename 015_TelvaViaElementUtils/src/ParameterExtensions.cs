using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class ParameterExtensions
    {
        /// <summary>Sets the element's (or else its type's) parameter of that name; false when there is none or it can't be set.</summary>
        public static bool SetParameterValue(this Element element, string name, object value)
        {
            return element.GetParameter(name).SetParameterValue(value);
        }

        /// <summary>The element's parameter of that name, or else its type's; null when neither has it.</summary>
        public static Parameter GetParameter(this Element element, string name)
        {
            return element?.LookupParameter(name) ?? element?.Document?.GetElement(element.GetTypeId())?.LookupParameter(name);
        }

        /// <summary>Sets the value in the parameter's storage type (a bool as 1 or 0); false when it can't.</summary>
        public static bool SetParameterValue(this Parameter parameter, object value)
        {
            if (parameter == null || parameter.IsReadOnly || value == null)
            {
                return false;
            }
            switch (parameter.StorageType)
            {
                case StorageType.Integer:
                    return value is bool b ? parameter.Set(b ? 1 : 0) : parameter.Set(System.Convert.ToInt32(value));
                case StorageType.Double:
                    return parameter.Set(System.Convert.ToDouble(value));
                case StorageType.ElementId:
                    return value is ElementId id && parameter.Set(id);
                default:
                    return parameter.Set(value.ToString());
            }
        }
    }
}
