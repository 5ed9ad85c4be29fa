using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Reads where the configurations are kept: the folder ConfigurationPaths saved, as a personal
    /// one when it is not the tools' own. Gives null when the tool may not change the folders.
    /// </summary>
    public class ConfigurationPathsProvider : IValueProvider<ConfigurationPaths>
    {
        private readonly string _defaultPath;
        private readonly bool _canChangePaths;

        public ConfigurationPathsProvider(string defaultPath, bool canChangePaths)
        {
            _defaultPath = defaultPath;
            _canChangePaths = canChangePaths;
        }

        public ConfigurationPaths Provide()
        {
            if (!_canChangePaths)
            {
                return null;
            }
            string saved = FramingConfigurationPathConfigUtils.ReadSetting(ConfigurationPaths.SettingFileName);
            if (saved == "") saved = _defaultPath;
            bool personal = saved != _defaultPath;
            return new ConfigurationPaths(_defaultPath) { Default = !personal, Personal = personal, PersonalPath = personal ? saved : null };
        }
    }
}
