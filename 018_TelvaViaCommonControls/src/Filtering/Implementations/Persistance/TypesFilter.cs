using System.Collections.Generic;

namespace TelvaVia.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The member types a user allows, as "Family: Type" names; an empty filter allows every type.
    /// </summary>
    public class TypesFilter
    {
        public List<string> AllowedTypes { get; set; } = new List<string>();

        public bool Allows(string familyName, string typeName)
        {
            return AllowedTypes.Count == 0 || AllowedTypes.Contains(familyName + ": " + typeName);
        }
    }
}
