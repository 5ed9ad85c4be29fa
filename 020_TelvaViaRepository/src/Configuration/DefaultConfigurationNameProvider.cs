/*
 * Keeps the name of a folder's default configuration as XML in DefaultConfiguration.info.
 * GetDefaultConfigInfo gives an empty name when the file is missing or can't be deserialized, and
 * always sets FolderPath, which Persist later needs to know where to write.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace TelvaVia.Repository.Configuration
{
    /// <summary>
    /// The name of the default configuration of a configuration folder, kept in the folder's
    /// DefaultConfiguration.info file.
    /// </summary>
    public class DefaultConfigurationNameProvider
    {
        public const string FileName = "DefaultConfiguration.info";

        public string ConfigurationName { get; set; } = "";

        /// <summary>
        /// Not written to the file; each read sets it from the folder that was asked for.
        /// </summary>
        [XmlIgnore]
        public string FolderPath { get; set; }

        public static DefaultConfigurationNameProvider GetDefaultConfigInfo(string folderPath)
        {
            var info = new DefaultConfigurationNameProvider();
            string path = Path.Combine(folderPath, FileName);
            if (File.Exists(path))
            {
                // XmlSerializer reports a malformed file as InvalidOperationException, which is
                // swallowed so the fresh info with an empty name is kept; other errors, such as IO
                // failures, still propagate.
                try
                {
                    using (var stream = File.OpenRead(path))
                    {
                        info = (DefaultConfigurationNameProvider)new XmlSerializer(typeof(DefaultConfigurationNameProvider)).Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            // Set after deserializing, since the file itself holds no folder.
            info.FolderPath = folderPath;
            return info;
        }

        public void Persist()
        {
            // Creates the folder when it doesn't exist; File.Create then replaces any earlier
            // file.
            Directory.CreateDirectory(FolderPath);
            using (var stream = File.Create(Path.Combine(FolderPath, FileName)))
            {
                new XmlSerializer(typeof(DefaultConfigurationNameProvider)).Serialize(stream, this);
            }
        }
    }
}
