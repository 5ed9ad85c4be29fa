// Stand-in for the Revit API (Autodesk.Revit.DB.Element): the extensible-storage entities kept on an element.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();

        /// <summary>The entity of the schema stored on this element, or an invalid entity if there is none.</summary>
        public Entity GetEntity(Schema schema) =>
            schema != null && entities.TryGetValue(schema.GUID, out var e) ? new Entity(e) : new Entity();

        public void SetEntity(Entity entity)
        {
            if (entity == null || !entity.IsValid()) throw new Autodesk.Revit.Exceptions.ArgumentException("The entity is not valid.");
            entities[entity.SchemaGUID] = new Entity(entity);
            Document?.MarkModified(Id);
        }

        public bool DeleteEntity(Schema schema)
        {
            var removed = schema != null && entities.Remove(schema.GUID);
            if (removed) Document?.MarkModified(Id);
            return removed;
        }

        public IList<Guid> GetEntitySchemaGuids() => entities.Keys.ToList();
    }
}
