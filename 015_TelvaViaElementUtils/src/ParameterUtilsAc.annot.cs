using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
        /// <summary>The parameter's value; 0 when the element has none.</summary>
        public static double GetParameterValueAsDoubleNotNullable(this Element element, BuiltInParameter parameter)
        {
            return element.GetParameterValueAsDoubleNullable(parameter) ?? 0;
        }
    }
}
