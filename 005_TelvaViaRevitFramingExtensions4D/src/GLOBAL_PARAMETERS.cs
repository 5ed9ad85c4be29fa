namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// Fixed names the framing tools use.
    /// </summary>
    public static partial class GLOBAL_PARAMETERS
    {
        /// <summary>Folder, under each tool's folder, that holds its configuration files.</summary>
        public const string CONF_PREFIX = "Configurations";
    }
}
