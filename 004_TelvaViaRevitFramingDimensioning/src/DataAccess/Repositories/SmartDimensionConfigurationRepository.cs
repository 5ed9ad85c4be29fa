using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Where the Smart Dimensions configurations of framing assemblies are kept: one XML file
    /// ("name.xml") each in a tool's configurations folder, holding the configuration's rules.
    /// </summary>
    public static class SmartDimensionConfigurationRepository
    {
        private const string Extension = ".xml";
        private const string ConfigurationInUseSettingFileName = "SmartDimensionsConfiguration.txt";
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<MeasurementSettingsFromDimensionConfig>));

        /// <summary>The "FrameDimensioning" folder of the tools' settings folder.</summary>
        public static string GetPathToFrameDimensioningNewConfigurationsMainFolder()
        {
            return Path.Combine(FramingConfigurationPathConfigUtils.SettingsFolder, "FrameDimensioning");
        }

        /// <summary>The names of the folder's configurations, in order.</summary>
        public static List<string> ConfigurationNames(string folder)
        {
            return Directory.GetFiles(folder, "*" + Extension).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// The configuration of the folder the smart dimensions measure by: the one chosen in the
        /// configurations window (kept in the folder's "SmartDimensionsConfiguration.txt") while its
        /// file is in the folder, else the folder's first; null when the folder has none.
        /// </summary>
        public static string ConfigurationInUse(string folder)
        {
            if (!Directory.Exists(folder)) return null;
            List<string> names = ConfigurationNames(folder);
            string file = Path.Combine(folder, ConfigurationInUseSettingFileName);
            string kept = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
            return names.Contains(kept) ? kept : names.FirstOrDefault();
        }

        public static void SetConfigurationInUse(string folder, string name)
        {
            File.WriteAllText(Path.Combine(folder, ConfigurationInUseSettingFileName), name ?? "");
        }

        /// <summary>The rules of the folder's configuration in use; none when the folder has no configuration.</summary>
        public static List<MeasurementSettingsFromDimensionConfig> Read(string folder)
        {
            string name = ConfigurationInUse(folder);
            if (name == null) return new List<MeasurementSettingsFromDimensionConfig>();
            using (var stream = File.OpenRead(Path.Combine(folder, name + Extension)))
            {
                return (List<MeasurementSettingsFromDimensionConfig>)Serializer.Deserialize(stream);
            }
        }
    }
}
