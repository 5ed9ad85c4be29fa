using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using TelvaVia.Revit.FramingDimensioning.Common.Factories;

namespace TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories
{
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
