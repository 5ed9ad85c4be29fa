using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
        /// <summary>A yes/no parameter of that name on the element, else on its type; false when neither has it.</summary>
        public static bool GetParameterValueAsBooleanNotNullableInstanceOrType(this Element element, string name)
        {
            Parameter p = element?.LookupParameter(name) ?? element?.Document?.GetElement(element.GetTypeId())?.LookupParameter(name);
            return p != null && p.HasValue && p.AsInteger() == 1;
        }
    }
}
