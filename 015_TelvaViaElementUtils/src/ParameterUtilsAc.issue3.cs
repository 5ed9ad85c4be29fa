using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
        /// <summary>
        /// The element's own parameter of that name, null when the element or the parameter is missing.
        /// </summary>
        public static Parameter GetParameter(Element elem, string name)
        {
            if (elem == null || string.IsNullOrEmpty(name))
                return null;
            return elem.LookupParameter(name);
        }
    }
}
