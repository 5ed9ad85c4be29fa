using System.Collections.Generic;

namespace TelvaVia.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>The saved filters of a rule; an element must pass all of them.</summary>
    public class TypesFilterPersistance
    {
        public List<FilterInstancePersistance> Filters { get; set; } = new List<FilterInstancePersistance>();
    }
}
