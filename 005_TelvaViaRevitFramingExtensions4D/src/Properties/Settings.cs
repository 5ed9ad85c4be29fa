using System.Configuration;

namespace TelvaVia.Revit.FramingExtensions4D.Properties
{
    /// <summary>
    /// The user's stored settings of the framing tools.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
