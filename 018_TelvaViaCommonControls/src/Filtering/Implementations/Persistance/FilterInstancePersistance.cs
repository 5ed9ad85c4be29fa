namespace TelvaVia.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>One saved filter: what it filters by (FilterByGuid, empty for none) and the value it asks for.</summary>
    public class FilterInstancePersistance
    {
        public string FilterByGuid { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
