namespace TelvaVia.Repository.Configuration
{
    /// <summary>A configuration of type T that is saved to and read back from its XML file.</summary>
    public interface IXmlConfigurationWithPersistance<T> where T : class
    {
    }
}
