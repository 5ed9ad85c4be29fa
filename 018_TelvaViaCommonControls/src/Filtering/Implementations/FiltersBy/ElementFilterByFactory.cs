using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Implementations.FiltersBy;
using TelvaVia.Common.Filtering.Interfaces;

namespace TelvaVia.CommonControls.Filtering.Implementations.FiltersBy
{
    /// <summary>Makes the filters by built-in parameters that every category offers.</summary>
    public static class ElementFilterByFactory
    {
        /// <summary>
        /// A filter by the built-in parameter of the element (or of its type, isTypeParameter); its
        /// Guid reads "BuiltIn_Instance_id" or "BuiltIn_Type_id".
        /// </summary>
        public static IFilterBy<Element, Parameter, object> GetBuiltinParameterFilter(BuiltInParameter builtInParameter, Document doc,
            StorageType storageType, ParameterType parameterType, bool isTypeParameter)
        {
            string kind = isTypeParameter ? "Type" : "Instance";
            return new ParameterFilterBy($"BuiltIn_{kind}_{(int)builtInParameter}", builtInParameter.ToString(), builtInParameter, isTypeParameter);
        }
    }
}
