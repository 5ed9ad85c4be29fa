using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Factories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// Keeps on an element (a dimension made by the smart dimensions, or an element measured by
    /// them) the settings of the rule it goes with, written as XML into its extensible storage.
    /// </summary>
    public class DimensionSettingsPersister : IValueProvider<Element, MeasurementSettingsFromDimensionConfig>
    {
        private static readonly Guid SchemaId = new Guid("5b0f8f6e-2a47-4d7c-9c41-6a3e0b1f2d11");
        private static readonly Guid ValueKey = new Guid("0d6e3f3a-7d8b-4a52-8f0c-2f4b8c9e1a01");
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(MeasurementSettingsFromDimensionConfig));

        private static Schema GetSchema()
        {
            return Schema.Lookup(SchemaId) ?? new SchemaFactory("SmartDimensionsSettings").Create(SchemaId);
        }

        /// <summary>The settings kept on the element; null when it has none.</summary>
        public MeasurementSettingsFromDimensionConfig Provide(Element element)
        {
            try
            {
                Entity entity = element?.GetEntity(GetSchema());
                if (entity == null || !entity.IsValid()) return null;
                IDictionary<Guid, string> values = entity.Get<IDictionary<Guid, string>>("name");
                if (values == null || !values.TryGetValue(ValueKey, out string xml)) return null;
                using (var reader = new StringReader(xml))
                {
                    return (MeasurementSettingsFromDimensionConfig)Serializer.Deserialize(reader);
                }
            }
            catch
            {
                return null;
            }
        }

        public void SetValue(Element element, MeasurementSettingsFromDimensionConfig settings)
        {
            if (element == null || settings == null) return;
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, settings);
                var entity = new Entity(GetSchema());
                entity.Set<IDictionary<Guid, string>>("name", new Dictionary<Guid, string> { { ValueKey, writer.ToString() } });
                element.SetEntity(entity);
            }
        }
    }

    /// <summary>
    /// Keeps on a view the ids of the dimensions the smart dimensions made in it, so that a next
    /// run knows them.
    /// </summary>
    public class DimensionPersister
    {
        private static readonly Guid SchemaId = new Guid("9a1c2e44-5f36-4b0e-8d27-3c6f1e8b7a02");
        private readonly View _view;

        public DimensionPersister(View view)
        {
            _view = view;
        }

        private static Schema GetSchema()
        {
            return Schema.Lookup(SchemaId) ?? new SchemaFactory("SmartDimensionsOfView").Create(SchemaId);
        }

        /// <summary>The dimensions recorded for the view that are still in the document.</summary>
        public List<Dimension> GetDimensions()
        {
            Entity entity = _view.GetEntity(GetSchema());
            if (entity == null || !entity.IsValid()) return new List<Dimension>();
            IDictionary<Guid, string> ids = entity.Get<IDictionary<Guid, string>>("name") ?? new Dictionary<Guid, string>();
            return ids.Values.Select(x => _view.Document.GetElement(new ElementId(int.Parse(x)))).OfType<Dimension>().ToList();
        }

        /// <summary>Adds the dimensions to those recorded for the view.</summary>
        public void SaveDimensions(IEnumerable<Dimension> dimensions)
        {
            var ids = GetDimensions().Select(x => x.Id.IntegerValue)
                .Concat(dimensions.Where(x => x != null).Select(x => x.Id.IntegerValue)).Distinct();
            var entity = new Entity(GetSchema());
            entity.Set<IDictionary<Guid, string>>("name", ids.ToDictionary(x => Guid.NewGuid(), x => x.ToString()));
            _view.SetEntity(entity);
        }
    }
}
