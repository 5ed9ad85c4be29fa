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
    /// ("name.xml") each, holding the configuration's rules.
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

        /// <summary>
        /// The configuration the smart dimensions measure by: the one chosen in the configurations
        /// window (set keeps its name in the tools' settings) while its file is in the folder, else
        /// the first configuration of the folder; null when the folder has none.
        /// </summary>
        public static string ConfigurationInUse
        {
            get
            {
                string folder = GetPathToFrameDimensioningNewConfigurationsMainFolder();
                if (!Directory.Exists(folder)) return null;
                var names = Directory.GetFiles(folder, "*" + Extension).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
                string kept = FramingConfigurationPathConfigUtils.ReadSetting(ConfigurationInUseSettingFileName);
                return names.Contains(kept) ? kept : names.FirstOrDefault();
            }
            set => FramingConfigurationPathConfigUtils.SaveSetting(ConfigurationInUseSettingFileName, value);
        }

        /// <summary>The rules of the configuration of that name; none when the folder has no such file.</summary>
        public static List<MeasurementSettingsFromDimensionConfig> Read(string name)
        {
            string file = Path.Combine(GetPathToFrameDimensioningNewConfigurationsMainFolder(), name + Extension);
            if (string.IsNullOrEmpty(name) || !File.Exists(file)) return new List<MeasurementSettingsFromDimensionConfig>();
            using (var stream = File.OpenRead(file))
            {
                return (List<MeasurementSettingsFromDimensionConfig>)Serializer.Deserialize(stream);
            }
        }
    }
}
