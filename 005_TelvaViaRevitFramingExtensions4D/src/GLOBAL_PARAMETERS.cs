using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// Fixed names the framing tools use.
    /// </summary>
    public static class GLOBAL_PARAMETERS
    {
        /// <summary>Folder, under each tool's folder, that holds its configuration files.</summary>
        public const string CONF_PREFIX = "Configurations";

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

        /// <summary>A member whose parameter of this name is on (Yes) is taken out of its assembly when the assembly is updated.</summary>
        public const string EXCLUDE_FROM_ASSEMBLY_IF_PARAMETER_TRUE = "Exclude From Assembly";
    }
}
