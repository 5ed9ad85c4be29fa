using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TelvaVia.Repository.Configuration;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class SmartAssembliesSettingsVM
    {
        private string _configurationName = "Default";

        /// <summary>The configuration's name; its file in the dimensioning configuration folder is named after it.</summary>
        public string ConfigurationName { get => _configurationName; set => Set(ref _configurationName, value); }

        /// <summary>The default dimensioning configuration; a new one when its file is missing or can't be read.</summary>
        public static SmartAssembliesSettingsVM GetConfig()
        {
            string path = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            string name = DefaultConfigurationNameProvider.GetDefaultConfigInfo(path).ConfigurationName;
            return SmartAssembliesCache.Read(Path.Combine(path, name + ".xml")) ?? new SmartAssembliesSettingsVM { ConfigurationName = name };
        }

        /// <summary>Writes each configuration to its file, named after it.</summary>
        public static void Persist(IEnumerable<SmartAssembliesSettingsVM> configurations)
        {
            string path = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            Directory.CreateDirectory(path);
            var serializer = new XmlSerializer(typeof(SmartAssembliesSettingsVM));
            foreach (SmartAssembliesSettingsVM configuration in configurations.Where(c => c != null))
            {
                using (var writer = new StreamWriter(Path.Combine(path, configuration.ConfigurationName + ".xml")))
                {
                    serializer.Serialize(writer, configuration);
                }
            }
            SmartAssembliesCache.Clear();
        }
    }
}
