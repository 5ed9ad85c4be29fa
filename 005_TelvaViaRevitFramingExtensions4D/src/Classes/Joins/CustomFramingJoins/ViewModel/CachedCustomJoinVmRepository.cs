/*
 * Provides one repository of custom join view models per folder name, shared through CacheManager.
 * Callers go through GetCachedRepository, since the constructor is private. After configurations
 * are read, each item's types are checked against the last seen types filter before the base class
 * handles the set. GetPath places the files under the framing tools folder in a per-folder
 * subdirectory.
 */
using System.Collections.Generic;
using TelvaVia.Repository.Common;
using TelvaVia.Repository.Repositories.Implementations;
using System.IO;
using TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel
{
    public class CachedCustomJoinVmRepository : GenericRepository<CustomJoinVm>
    {
        private readonly string _folderName;

        private CachedCustomJoinVmRepository(string folderName): base(false)
        {
            // The folder is assigned before Init so that GetPath already has it if Init uses it.
            this._folderName = folderName;
            this.Init();
        }

        public static CachedCustomJoinVmRepository GetCachedRepository(string folderName)
        {
            // Keyed by folder name, with the constructor passed as the factory.
            var result = CacheManager.Get(folderName, () => new CachedCustomJoinVmRepository(folderName));
            return result;
        }

        protected override IEnumerable<DeserializedObjectFromFile<CustomJoinVm>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<CustomJoinVm>> configs)
        {
            //Перепроверять типы каждый раз, когда ВМ перезагружается из конфигурационного файла.
            try
            {
                // If the global beam cache is null, the checker is built with null.
                var filterChecker = new TypesChecker(GLOBAL_SETTINGS.GlobalBeamsCache?.LastSeenTypesFilter);

                foreach (var config in configs)
                {
                    TemporalyFindTypesByIdCustomConnectionHelper.CheckTypes(config.Item, filterChecker);
                }
            }
            catch { }

            return base.OnAllConfigurationsWasReadFromRepository(configs);
        }

        public override string GetPath()
        {
            // For example, a folder name "A" gives main tool folder, then CustomFramingJoins, then
            // A, then CONF_PREFIX.
            return System.IO.Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "CustomFramingJoins", _folderName, GLOBAL_PARAMETERS.CONF_PREFIX);
        }
    }
}
