using System;
using System.IO;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories
{
    /// <summary>
    /// Where the tools' configuration files live: the folder saved in "ConfigurationsPath.txt" in the
    /// settings folder, or the "Configs" folder beside it when none is saved.
    /// </summary>
    public static class FramingConfigurationPathConfigUtils
    {
        private const string SettingsFileName = "ConfigurationsPath.txt";

        public static string SettingsFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelvaVia");

        public static FramingConfigurationPathSettings GetPathSettings()
        {
            var file = Path.Combine(SettingsFolder, SettingsFileName);
            var saved = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
            return new FramingConfigurationPathSettings(string.IsNullOrEmpty(saved) ? Path.Combine(SettingsFolder, "Configs") : saved);
        }

        public static void SavePathSettings(FramingConfigurationPathSettings settings)
        {
            Directory.CreateDirectory(SettingsFolder);
            File.WriteAllText(Path.Combine(SettingsFolder, SettingsFileName), settings.GetPath());
        }
    }
}
