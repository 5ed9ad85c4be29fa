using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_PARAMETERS
    {
        /// <summary>Folder of the Smart Assemblies workshop drawing configurations (SDC).</summary>
        public static string GetWorkshopDrawingConfigurationPath()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.RootFolder, "SmartAssemblies", CONF_PREFIX, "WorkshopDrawing");
        }

        /// <summary>Folder of the dimensioning configurations.</summary>
        public static string GetDimensioningConfigPath()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.RootFolder, "SmartAssemblies", CONF_PREFIX, "Dimensioning");
        }
    }
}
