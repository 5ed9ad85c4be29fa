namespace TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories
{
    /// <summary>
    /// Where the configurations are read from: the tools' own folder, or a personal folder chosen
    /// by the user. Persist saves the one in use in a setting of its own, apart from the tools'
    /// configurations folder.
    /// </summary>
    public class ConfigurationPaths
    {
        public const string SettingFileName = "DimensioningPath.txt";

        public ConfigurationPaths(string defaultPath)
        {
            DefaultPath = defaultPath;
        }

        public string DefaultPath { get; }
        public bool Default { get; set; }
        public bool Personal { get; set; }
        public string PersonalPath { get; set; }

        public void SetAllPathToFalse()
        {
            Default = false;
            Personal = false;
        }

        /// <summary>The personal folder when it is on and set; else the tools' own folder.</summary>
        public string GetPathInUse()
        {
            return Personal && !string.IsNullOrWhiteSpace(PersonalPath) ? PersonalPath : DefaultPath;
        }

        public void Persist()
        {
            FramingConfigurationPathConfigUtils.SaveSetting(SettingFileName, GetPathInUse());
        }
    }
}
