using System;
using System.IO;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Folders where the framing tools keep their configuration files.
    /// </summary>
    public static class ConfigurationRepositoryPathUtils
    {
        /// <summary>The product's settings folder; the user's application data folder unless set.</summary>
        public static string RootFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TelvaVia");

        public static string GetFramingToolsMainToolFolder()
        {
            return Path.Combine(RootFolder, "FramingTools");
        }
    }
}
