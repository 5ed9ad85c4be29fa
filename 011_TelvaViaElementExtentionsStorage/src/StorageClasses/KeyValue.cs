namespace TelvaVia.ElementExtentions.StorageClasses
{
    /// <summary>
    /// One key and its value as kept in an element's stored data.
    /// </summary>
    public class KeyValue
    {
    }
}
