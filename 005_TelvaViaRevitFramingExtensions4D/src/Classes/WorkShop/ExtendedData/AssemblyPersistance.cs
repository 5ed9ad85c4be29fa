/*
 * Stores named objects on a Revit element as XML strings in one string-to-string map field of a
 * single extensible-storage schema. The schema is found by a fixed GUID, or built the first time
 * it is needed. Persist serializes an object and replaces only its key, Get reads one key back,
 * and DeleteField removes one key. Each write copies the current map, changes the copy and sets a
 * whole new entity on the element, so Revit requires a transaction to be open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// Data kept on an assembly (or one of its views) in extensible storage: named fields, each an object as XML.
    /// </summary>
    public static class AssemblyPersistance
    {
        /// <summary>
        /// These strings are the keys in the map; data stored under a key is found again only by
        /// that same string.
        /// </summary>
        public const string InfoFieldName = "AssemblyInfo";
        public const string ConfigurationFieldName = "AssemblyConfiguration";
        public const string OriginalConfigurationFieldName = "AssemblyOriginalConfiguration";
        public const string ViewInfoFieldName = "AssemblyViewInfo";

        /// <summary>
        /// Stored data is found again only through this same GUID.
        /// </summary>
        private static readonly Guid SchemaGuid = new Guid("5b7f2f7e-3c7a-4a55-9d3e-7c5f1d3a2b10");

        private static Schema GetSchema()
        {
            // Once a schema with this GUID is loaded, it is reused, so the builder runs only when
            // none exists yet.
            Schema schema = Schema.Lookup(SchemaGuid);
            if (schema != null)
            {
                return schema;
            }
            var builder = new SchemaBuilder(SchemaGuid);
            builder.SetSchemaName("SmartAssemblyData");
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            // One map holds every field, so a new field name needs no change to the schema.
            builder.AddMapField("Fields", typeof(string), typeof(string));
            return builder.Finish();
        }

        private static IDictionary<string, string> GetFields(Element element)
        {
            Entity entity = element.GetEntity(GetSchema());
            // An element without an entity of this schema reads as an empty map.
            return entity.IsValid() ? entity.Get<IDictionary<string, string>>("Fields") : new Dictionary<string, string>();
        }

        private static void SetFields(Element element, IDictionary<string, string> fields)
        {
            var entity = new Entity(GetSchema());
            entity.Set<IDictionary<string, string>>("Fields", fields);
            element.SetEntity(entity);
        }

        public static void Persist<T>(Element element, T value, string fieldName)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            // Changes go to a copy, and then the whole map is written back, keeping the other
            // fields.
            IDictionary<string, string> fields = new Dictionary<string, string>(GetFields(element));
            fields[fieldName] = writer.ToString();
            SetFields(element, fields);
        }

        /// <summary>The object of the field, or the default when the field is missing or can't be read.</summary>
        public static T Get<T>(Element element, string fieldName) where T : class
        {
            // A null element or a missing key both give null.
            if (element == null || !GetFields(element).TryGetValue(fieldName, out string xml))
            {
                return null;
            }
            try
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports unreadable XML as InvalidOperationException; here that
                // case returns null, the same as a missing field.
                return null;
            }
        }

        public static bool DeleteField(Element element, string fieldName)
        {
            IDictionary<string, string> fields = new Dictionary<string, string>(GetFields(element));
            if (!fields.Remove(fieldName))
            {
                // When the key is absent, nothing is written and the result is false.
                return false;
            }
            SetFields(element, fields);
            return true;
        }
    }
}
