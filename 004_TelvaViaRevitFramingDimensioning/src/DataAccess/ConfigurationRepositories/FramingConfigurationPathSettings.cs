/*
 * Holds a configurations folder path, fixed when made and returned as given.
 */
namespace TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories
{
    /// <summary>The saved configurations folder.</summary>
    public class FramingConfigurationPathSettings
    {
        private readonly string _path;

        public FramingConfigurationPathSettings(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The folder is not checked to exist.
        /// </summary>
        public string GetPath()
        {
            return _path;
        }
    }
}
