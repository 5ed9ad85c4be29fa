using System;
using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Folders where the framing tools keep their configuration files.
    /// </summary>
    public static class ConfigurationRepositoryPathUtils
    {
        private static string _rootFolder;

        /// <summary>
        /// The product's settings folder: the one set, else the one the path configuration saved
        /// (read on first use, and again after it is set to null), else the user's application data folder.
        /// </summary>
        public static string RootFolder
        {
            get => _rootFolder ?? (_rootFolder = ConfigurationPathConfig.GetSavedFolder() ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelvaVia"));
            set => _rootFolder = value;
        }

        public static string GetFramingToolsMainToolFolder()
        {
            return Path.Combine(RootFolder, "FramingTools");
        }
    }
}
