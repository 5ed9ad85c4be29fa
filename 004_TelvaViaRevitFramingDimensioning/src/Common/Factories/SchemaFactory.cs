/*
 * Builds publicly readable and writable Revit extensible-storage schemas named by the constructor
 * argument, each with one map field keyed by Guid; the value type defaults to string.
 */
using Autodesk.Revit.DB.ExtensibleStorage;
using System;

namespace TelvaVia.Revit.FramingDimensioning.Common.Factories
{
    public class SchemaFactory : IFactory<Schema, Guid>
    {
        private string _name;

        public SchemaFactory(string name)
        {
            _name = name;
        }

        public Schema Create(Guid id)
        {
            return Create<string>(id);
        }

        public Schema Create<T>(Guid id)
        {
            SchemaBuilder b = new SchemaBuilder(id);
            b.SetReadAccessLevel(AccessLevel.Public);
            b.SetWriteAccessLevel(AccessLevel.Public);
            b.SetSchemaName(_name);
            // The map field is called "name", whatever the schema name is.
            b.AddMapField("name", typeof(Guid), typeof(T));
            return b.Finish();
        }
    }
}
