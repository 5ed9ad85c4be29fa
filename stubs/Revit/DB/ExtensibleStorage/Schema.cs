// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.Schema): a finished schema, kept by its Guid
// for the whole session as Revit keeps it in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> registry = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields = new List<Field>();

        internal Schema(Guid guid) { GUID = guid; }
        public Guid GUID { get; }
        public string SchemaName { get; internal set; }
        public AccessLevel ReadAccessLevel { get; internal set; } = AccessLevel.Public;
        public AccessLevel WriteAccessLevel { get; internal set; } = AccessLevel.Public;

        public IList<Field> ListFields() => fields.ToList();
        public Field GetField(string name) => fields.FirstOrDefault(f => f.FieldName == name);
        internal void AddField(Field field) { field.Schema = this; fields.Add(field); }

        public static Schema Lookup(Guid guid) { lock (registry) return registry.TryGetValue(guid, out var s) ? s : null; }
        internal static void Register(Schema schema)
        {
            lock (registry)
            {
                if (registry.ContainsKey(schema.GUID)) throw new Autodesk.Revit.Exceptions.ArgumentException("A schema with this guid already exists.");
                registry[schema.GUID] = schema;
            }
        }
    }
}
