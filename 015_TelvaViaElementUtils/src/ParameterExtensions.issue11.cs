using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterExtensions
    {
        /// <summary>Sets the element's (or else its type's) parameter of that name; false when there is none or it can't be set.</summary>
        public static bool SetParameterValue(this Element element, string name, object value)
        {
            return element.GetParameter(name).SetParameterValue(value);
        }
    }
}
