using TelvaVia.CommonControls.Filtering.Implementations.Persistance;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins
{
    /// <summary>
    /// Tells whether a member type may be used under a types filter; with no filter every type may.
    /// </summary>
    public class TypesChecker
    {
        private readonly TypesFilter _filter;

        public TypesChecker(TypesFilter filter)
        {
            _filter = filter;
        }

        public bool IsAllowed(string familyName, string typeName)
        {
            return _filter == null || _filter.Allows(familyName, typeName);
        }
    }
}
