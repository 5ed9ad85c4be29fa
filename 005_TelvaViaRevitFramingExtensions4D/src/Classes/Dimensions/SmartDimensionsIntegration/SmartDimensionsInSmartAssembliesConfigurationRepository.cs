using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration
{
    /// <summary>Where Smart Dimensions keeps its configurations and settings when it runs inside Smart Assemblies.</summary>
    public static class SmartDimensionsInSmartAssembliesConfigurationRepository
    {
        /// <summary>The configurations folder, the same for metric and imperial libraries.</summary>
        public static string GetPathWithoutMetricImperialPrefix()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.RootFolder, "SmartAssemblies", "SmartDimensions");
        }

        public static string GetSmartDimnsionsInSmartAssembliesAppSettingsPath()
        {
            return Path.Combine(GetPathWithoutMetricImperialPrefix(), "AppSettings.xml");
        }
    }
}
