using System.IO;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Where the Smart Dimensions configurations of framing assemblies are kept.
    /// </summary>
    public static class SmartDimensionConfigurationRepository
    {
        /// <summary>The "FrameDimensioning" folder of the tools' settings folder.</summary>
        public static string GetPathToFrameDimensioningNewConfigurationsMainFolder()
        {
            return Path.Combine(FramingConfigurationPathConfigUtils.SettingsFolder, "FrameDimensioning");
        }

        public static string ConfigurationInUse { get; set; }
    }
}
