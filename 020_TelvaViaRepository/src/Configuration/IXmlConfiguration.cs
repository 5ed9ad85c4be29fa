namespace TelvaVia.Repository.Configuration
{
    /// <summary>A configuration kept as an XML file in a configuration folder.</summary>
    public interface IXmlConfiguration
    {
    }
}
