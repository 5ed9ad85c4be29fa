using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// The tagging configurations saved as XML files ("name.xml") in the folder set by
    /// SaveTaggingConfigPath, and the tag types of the document, read by LoadDocumentTagTypes.
    /// </summary>
    public class TaggingRepository
    {
        private const string Extension = ".xml";
        private static string _configPath = "";
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(TaggingConfiguration));

        /// <summary>Tag types ("Family : Type" by id) of the document last loaded.</summary>
        public static Dictionary<ElementId, string> DocumentTagTypes { get; private set; } = new Dictionary<ElementId, string>();

        public static void SaveTaggingConfigPath(string path)
        {
            _configPath = path ?? "";
        }

        /// <summary>All readable configurations in the folder, in file name order; unreadable files are left out.</summary>
        public static List<TaggingConfiguration> GetTaggingConfigs()
        {
            var configs = new List<TaggingConfiguration>();
            if (!Directory.Exists(_configPath))
            {
                return configs;
            }
            foreach (var file in Directory.GetFiles(_configPath, "*" + Extension).OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                    {
                        if (Serializer.Deserialize(stream) is TaggingConfiguration config)
                        {
                            configs.Add(config);
                        }
                    }
                }
                catch
                {
                }
            }
            return configs;
        }

        /// <summary>Writes the configuration to "ConfigurationName.xml", replacing an earlier file of that name.</summary>
        public static void SaveTaggingConfig(TaggingConfiguration config)
        {
            Directory.CreateDirectory(_configPath);
            using (var stream = File.Create(Path.Combine(_configPath, config.ConfigurationName + Extension)))
            {
                Serializer.Serialize(stream, config);
            }
        }

        public static void LoadDocumentTagTypes(Document doc)
        {
            DocumentTagTypes = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => x.Family?.FamilyCategory != null && x.Family.FamilyCategory.IsTagCategory)
                .ToDictionary(x => x.Id, x => $@"{x.FamilyName} : {x.Name}");
        }

        public static TaggingRepository GetRepository()
        {
            return new TaggingRepository();
        }

        public List<TaggingConfiguration> GetAll()
        {
            return GetTaggingConfigs();
        }

        public void Save(TaggingConfiguration config)
        {
            SaveTaggingConfig(config);
        }
    }
}
