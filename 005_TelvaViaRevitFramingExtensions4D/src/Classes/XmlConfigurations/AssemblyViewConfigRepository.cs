/*
 * Reads workshop drawing configurations through the GenericRepository base from the folder GetPath
 * returns, and keeps the default configuration's name from the moment of construction. When the
 * base hands over no configurations, the read hook creates a DefaultWorkShopmanager, persists it
 * under its own name and returns it as the only entry, so the fallback to the first configuration
 * has something to take. Each static helper builds a fresh repository through GetRepository, so
 * nothing is cached between calls.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Repository.Common;
using TelvaVia.Repository.Configuration;
using TelvaVia.Repository.Repositories.Implementations;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations
{
    /// <summary>
    /// The workshop drawing configurations (SDC) of the configuration folder, and which one is the
    /// default. A folder without any gets a "Default" configuration.
    /// </summary>
    public class AssemblyViewConfigRepository : GenericRepository<DefaultWorkShopmanager>
    {
        public AssemblyViewConfigRepository() : base(true)
        {
            // Taken once here and kept in a get-only property, so this instance does not see a
            // later change of the default.
            DefaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(GetPath());
        }

        public DefaultConfigurationNameProvider DefaultConfigInfo { get; }

        public override string GetPath()
        {
            return GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath();
        }

        protected override IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<DefaultWorkShopmanager>> configs)
        {
            var list = configs.ToList();
            if (list.Count == 0)
            {
                var config = new DefaultWorkShopmanager();
                config.Persist(config.ConfigurationName);
                list.Add(new DeserializedObjectFromFile<DefaultWorkShopmanager>(config));
            }
            return list;
        }

        public static AssemblyViewConfigRepository GetRepository(Document document)
        {
            return new AssemblyViewConfigRepository();
        }

        /// <summary>The configuration of that name, or null.</summary>
        public DefaultWorkShopmanager GetConfiguration(string configurationName)
        {
            // Names are compared with ==, which is ordinal and case-sensitive; with duplicate
            // names the first in Configurations wins.
            return Configurations.FirstOrDefault(c => c.Item.ConfigurationName == configurationName)?.Item;
        }

        public static DefaultWorkShopmanager GetConfigByName(Document document, string configurationName)
        {
            return GetRepository(document).GetConfiguration(configurationName);
        }

        /// <summary>The default configuration, or the first one when the default is not there.</summary>
        public static object GetDefaultConfig(Document document)
        {
            AssemblyViewConfigRepository repository = GetRepository(document);
            // Falls back to the first configuration when the default's name matches none of them.
            return repository.GetConfiguration(repository.DefaultConfigInfo.ConfigurationName) ?? repository.Configurations.First().Item;
        }
    }
}
