using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Factories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Keeps on an element of the model (a dimension made by the smart dimensions, or an element
    /// measured by them), in its extensible storage, the settings of the rule it goes with, as XML.
    /// </summary>
    public class DimensionSettingsPersister : IValueProvider<Element, MeasurementSettingsFromDimensionConfig>
    {
        // The schema's map holds one entry, under the schema's own Guid.
        private static readonly Guid SchemaId = new Guid("5d8e3b1a-2c47-4f90-a6b3-7e1f0c9d2a48");
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(MeasurementSettingsFromDimensionConfig));

        private static Schema GetSchema()
        {
            return Schema.Lookup(SchemaId) ?? new SchemaFactory("SmartDimensionsSettings").Create(SchemaId);
        }

        /// <summary>The settings kept on the element; null when it has none.</summary>
        public MeasurementSettingsFromDimensionConfig Provide(Element element)
        {
            Entity entity = element?.GetEntity(GetSchema());
            if (entity == null || !entity.IsValid()) return null;
            IDictionary<Guid, string> values = entity.Get<IDictionary<Guid, string>>("name");
            if (values == null || !values.TryGetValue(SchemaId, out string xml)) return null;
            using (var reader = new StringReader(xml))
            {
                return (MeasurementSettingsFromDimensionConfig)Serializer.Deserialize(reader);
            }
        }

        public void SetValue(Element element, MeasurementSettingsFromDimensionConfig settings)
        {
            if (element == null || settings == null) return;
            var xml = new StringWriter();
            Serializer.Serialize(xml, settings);
            var entity = new Entity(GetSchema());
            entity.Set<IDictionary<Guid, string>>("name", new Dictionary<Guid, string> { { SchemaId, xml.ToString() } });
            element.SetEntity(entity);
        }
    }
}
