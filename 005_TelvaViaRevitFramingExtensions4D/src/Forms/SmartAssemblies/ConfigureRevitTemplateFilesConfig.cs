using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// The Revit template projects the assembly sheets and views take their standards from; the
    /// selected one is in use. Kept in the Smart Assemblies configuration folder.
    /// </summary>
    public class ConfigureRevitTemplateFilesConfig
    {
        private const string FileName = "RevitTemplateFiles.xml";

        public List<ConfigureRevitTemplateFilesConfigItem> Items { get; set; } = new List<ConfigureRevitTemplateFilesConfigItem>();

        /// <summary>Transfers the standards of the selected template; set by the caller.</summary>
        [XmlIgnore]
        public ICommand Import { get; set; }

        public static string GetFilePath()
        {
            return Path.Combine(ConfigurationRepositoryPathUtils.RootFolder, "SmartAssemblies", FileName);
        }

        /// <summary>The saved settings; with createIfMissing, one empty template entry when nothing is saved.</summary>
        public static ConfigureRevitTemplateFilesConfig GetSettings(bool createIfMissing)
        {
            ConfigureRevitTemplateFilesConfig settings = null;
            if (File.Exists(GetFilePath()))
            {
                try
                {
                    using (var reader = new StreamReader(GetFilePath()))
                    {
                        settings = (ConfigureRevitTemplateFilesConfig)new XmlSerializer(typeof(ConfigureRevitTemplateFilesConfig)).Deserialize(reader);
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            if (settings == null && createIfMissing)
            {
                settings = new ConfigureRevitTemplateFilesConfig();
                settings.Items.Add(new ConfigureRevitTemplateFilesConfigItem { IsSelected = true });
            }
            settings?.Items.ForEach(i => i.Title = "Template project");
            return settings;
        }

        /// <summary>The path of the template in use: the selected one, else the first; "" when none.</summary>
        public string GetSelectedPath()
        {
            return (Items.FirstOrDefault(i => i.IsSelected) ?? Items.FirstOrDefault())?.FullPath ?? "";
        }

        public void Persist()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(GetFilePath()));
            using (var writer = new StreamWriter(GetFilePath()))
            {
                new XmlSerializer(typeof(ConfigureRevitTemplateFilesConfig)).Serialize(writer, this);
            }
        }

        public void SetPathValidator(Func<string, bool> validator)
        {
            Items.ForEach(i => i.SetPathValidator(validator));
        }
    }
}
