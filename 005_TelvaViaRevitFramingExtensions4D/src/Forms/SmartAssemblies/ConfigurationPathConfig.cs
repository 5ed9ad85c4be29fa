using System;
using System.ComponentModel;
using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>The folder the Smart Assemblies configurations are kept in, as the path configuration window edits it.</summary>
    public class ConfigurationPathConfig : INotifyPropertyChanged
    {
        private const string FileName = "ConfigurationPath.xml";

        private string _configurationFolder;
        private Func<string, bool> _pathValidator;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ConfigurationFolder
        {
            get => _configurationFolder;
            set
            {
                _configurationFolder = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConfigurationFolder)));
            }
        }

        /// <summary>
        /// The folder in use; with createFolder the folder (and subFolder in it) is made when missing.
        /// pathValidator, when given, decides which folders Persist accepts.
        /// </summary>
        public static ConfigurationPathConfig GetSettings(bool createFolder, string subFolder, Func<string, bool> pathValidator)
        {
            string folder = ConfigurationRepositoryPathUtils.RootFolder;
            if (createFolder)
            {
                Directory.CreateDirectory(Path.Combine(folder, subFolder ?? ""));
            }
            return new ConfigurationPathConfig { _configurationFolder = folder, _pathValidator = pathValidator };
        }

        /// <summary>The folder Persist saved in the product's application data; null when none is saved.</summary>
        public static string GetSavedFolder()
        {
            try
            {
                return (ApplicationData.DeserializeXmlFromPath(typeof(ConfigurationPathConfig), ApplicationData.GetFileNameInToolsFolder(FileName, false)) as ConfigurationPathConfig)?.ConfigurationFolder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Takes the edited folder into use and saves it for the next start; false, and no change, for a folder the validator rejects.</summary>
        public bool Persist()
        {
            if (string.IsNullOrWhiteSpace(ConfigurationFolder) || (_pathValidator != null && !_pathValidator(ConfigurationFolder)))
            {
                return false;
            }
            Directory.CreateDirectory(ConfigurationFolder);
            ConfigurationRepositoryPathUtils.RootFolder = ConfigurationFolder;
            ApplicationData.SerializeXmlWithPath(this, ApplicationData.GetFileNameInToolsFolder(FileName, true));
            return true;
        }
    }
}
