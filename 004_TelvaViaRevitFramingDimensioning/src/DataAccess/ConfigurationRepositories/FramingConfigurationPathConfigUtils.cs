using System;
using System.IO;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories
{
    /// <summary>
    /// The tools' settings, one text file each in the settings folder; among them where the tools'
    /// configuration files live: the folder saved in "ConfigurationsPath.txt", or the "Configs" folder
    /// beside it when none is saved. The Smart Dimensions configuration in use is kept apart, in its
    /// configurations folder (SmartDimensionConfigurationRepository).
    /// </summary>
    public static class FramingConfigurationPathConfigUtils
    {
        private const string SettingsFileName = "ConfigurationsPath.txt";

        public static string SettingsFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelvaVia");

        public static FramingConfigurationPathSettings GetPathSettings()
        {
            var saved = ReadSetting(SettingsFileName);
            return new FramingConfigurationPathSettings(string.IsNullOrEmpty(saved) ? Path.Combine(SettingsFolder, "Configs") : saved);
        }

        /// <summary>The value saved in the setting's file; "" when none is saved.</summary>
        public static string ReadSetting(string settingFileName)
        {
            var file = Path.Combine(SettingsFolder, settingFileName);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
        }

        public static void SaveSetting(string settingFileName, string value)
        {
            Directory.CreateDirectory(SettingsFolder);
            File.WriteAllText(Path.Combine(SettingsFolder, settingFileName), value ?? "");
        }
    }
}
