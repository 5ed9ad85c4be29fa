// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.Entity): the values of one schema's fields,
// stored on an element with Element.SetEntity.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema ?? throw new ArgumentNullException(nameof(schema)); }
        public Entity(Entity other) { Schema = other.Schema; foreach (var v in other.values) values[v.Key] = v.Value; }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValid() => Schema != null;

        public void Set<T>(string fieldName, T value) => Set(FieldOf(fieldName), value);
        /// <summary>
        /// The stub never checks the schema's read and write access levels, whereas Revit refuses
        /// reads and writes that a Vendor or Application level does not allow.
        /// </summary>
        public void Set<T>(Field field, T value)
        {
            if (!Expected(field).IsAssignableFrom(typeof(T))) throw new Autodesk.Revit.Exceptions.ArgumentException("The value type does not match the field " + field.FieldName + ".");
            values[field.FieldName] = value;
        }

        /// <summary>A field never set gives its empty value: an empty string or collection, an invalid id, or default.</summary>
        public T Get<T>(string fieldName) => Get<T>(FieldOf(fieldName));
        public T Get<T>(Field field)
        {
            if (!typeof(T).IsAssignableFrom(Expected(field))) throw new Autodesk.Revit.Exceptions.ArgumentException("The value type does not match the field " + field.FieldName + ".");
            if (values.TryGetValue(field.FieldName, out var v)) return (T)v;
            var type = Expected(field);
            if (type == typeof(string)) return (T)(object)"";
            if (type == typeof(ElementId)) return (T)(object)ElementId.InvalidElementId;
            if (field.ContainerType == ContainerType.Array) return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            if (field.ContainerType == ContainerType.Map) return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            return default(T);
        }

        private Field FieldOf(string fieldName)
        {
            if (Schema == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The entity is not valid.");
            return Schema.GetField(fieldName) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No field " + fieldName + " in schema " + Schema.SchemaName + ".");
        }

        private static Type Expected(Field field) =>
            field.ContainerType == ContainerType.Simple ? field.ValueType
            : field.ContainerType == ContainerType.Array ? typeof(IList<>).MakeGenericType(field.ValueType)
            : typeof(IDictionary<,>).MakeGenericType(field.KeyType, field.ValueType);
    }
}
