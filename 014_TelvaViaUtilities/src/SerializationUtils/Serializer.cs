using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TelvaVia.Utilities.SerializationUtils
{
    /// <summary>
    /// XML (de)serialization of settings objects to files. With caching, an object read from a
    /// path is handed out again until that file is written or changes on disk.
    /// </summary>
    public static class Serializer
    {
        private static readonly Dictionary<string, Tuple<DateTime, object>> _cache = new Dictionary<string, Tuple<DateTime, object>>();

        public static void SerializeXml(object oSerializationObject, string filePath)
        {
            var serializer = new XmlSerializer(oSerializationObject.GetType());
            using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, oSerializationObject);
            }
            _cache.Remove(filePath);
        }

        /// <summary>
        /// With useCanDeserializeToCheck a file whose root element does not belong to the type
        /// gives null instead of an exception.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string filePath, bool caching, bool useCanDeserializeToCheck)
        {
            DateTime written = File.GetLastWriteTimeUtc(filePath);
            if (caching && _cache.TryGetValue(filePath, out var cached)
                && cached.Item1 == written && oSerializationClass.IsInstanceOfType(cached.Item2))
            {
                return cached.Item2;
            }

            var serializer = new XmlSerializer(oSerializationClass);
            object result;
            using (var reader = XmlReader.Create(filePath))
            {
                if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                    return null;
                result = serializer.Deserialize(reader);
            }

            if (caching)
                _cache[filePath] = Tuple.Create(written, result);
            return result;
        }
    }
}
