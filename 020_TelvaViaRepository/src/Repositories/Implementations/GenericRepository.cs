using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TelvaVia.Repository.Common;

namespace TelvaVia.Repository.Repositories.Implementations
{
    /// <summary>
    /// Configurations of type T kept as XML files in the folder GetPath gives. Init reads them all;
    /// a file that can't be read as a T is skipped.
    /// </summary>
    public abstract class GenericRepository<T> where T : class
    {
        protected GenericRepository(bool initialize)
        {
            if (initialize)
                Init();
        }

        public List<DeserializedObjectFromFile<T>> Configurations { get; private set; } = new List<DeserializedObjectFromFile<T>>();

        public abstract string GetPath();

        public void Init()
        {
            Configurations = OnAllConfigurationsWasReadFromRepository(ReadAll()).ToList();
        }

        /// <summary>Lets a repository check or change what was read before it is kept.</summary>
        protected virtual IEnumerable<DeserializedObjectFromFile<T>> OnAllConfigurationsWasReadFromRepository(IEnumerable<DeserializedObjectFromFile<T>> configs)
        {
            return configs;
        }

        private List<DeserializedObjectFromFile<T>> ReadAll()
        {
            var result = new List<DeserializedObjectFromFile<T>>();
            string folder = GetPath();
            if (!Directory.Exists(folder))
                return result;
            var serializer = new XmlSerializer(typeof(T));
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f))
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                        result.Add(new DeserializedObjectFromFile<T>((T)serializer.Deserialize(stream), file));
                }
                catch (System.InvalidOperationException)
                {
                }
            }
            return result;
        }
    }
}
