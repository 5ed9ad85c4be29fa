// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder and FieldBuilder): builds a
// schema with its name, access levels and fields; Finish registers it under its Guid.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Schema schema;
        private readonly List<FieldBuilder> fields = new List<FieldBuilder>();

        public SchemaBuilder(Guid guid) { schema = new Schema(guid); }

        public SchemaBuilder SetSchemaName(string name) { schema.SchemaName = name; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { schema.ReadAccessLevel = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { schema.WriteAccessLevel = level; return this; }

        /// <summary>
        /// The stub accepts any key and value types, whereas Revit accepts only its supported field
        /// types and throws for others.
        /// </summary>
        public FieldBuilder AddMapField(string name, Type keyType, Type valueType) => Add(new Field(name, ContainerType.Map, keyType, valueType));

        private FieldBuilder Add(Field field)
        {
            if (string.IsNullOrEmpty(field.FieldName) || fields.Exists(f => f.Field.FieldName == field.FieldName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The field name is empty or already used in this schema.");
            var builder = new FieldBuilder(field);
            fields.Add(builder);
            return builder;
        }

        public Schema Finish()
        {
            if (string.IsNullOrEmpty(schema.SchemaName)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The schema has no name.");
            foreach (var f in fields) schema.AddField(f.Field);
            Schema.Register(schema);
            return schema;
        }
    }
}
