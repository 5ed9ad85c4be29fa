using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>Elements that carry the "Do Not Tag" parameter switched on are left untagged.</summary>
    public static class DoNotTagElementsWitSpecialParameters
    {
        public const string ParameterName = "Do Not Tag";

        public static System.Func<Element, bool> GetSkipElementTaggingPredicate()
        {
            return e => e.LookupParameter(ParameterName)?.AsInteger() == 1;
        }
    }
}
