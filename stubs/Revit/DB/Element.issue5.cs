// Stand-in for the Revit API (Autodesk.Revit.DB.Element): the extensible-storage entities kept on an element.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private Dictionary<Guid, Entity> entities;
        private Element entitiesOwner;

        /// <summary>The entities by schema Guid; a member-wise copy of the element takes its own dictionary on first use.</summary>
        private Dictionary<Guid, Entity> Entities
        {
            get
            {
                if (!ReferenceEquals(entitiesOwner, this))
                {
                    entities = entities == null ? new Dictionary<Guid, Entity>() : new Dictionary<Guid, Entity>(entities);
                    entitiesOwner = this;
                }
                return entities;
            }
        }

        /// <summary>The entity of the schema stored on this element, or an invalid entity if there is none.</summary>
        public Entity GetEntity(Schema schema) =>
            schema != null && Entities.TryGetValue(schema.GUID, out var e) ? new Entity(e) : new Entity();

        public void SetEntity(Entity entity)
        {
            if (entity == null || !entity.IsValid()) throw new Autodesk.Revit.Exceptions.ArgumentException("The entity is not valid.");
            Entities[entity.SchemaGUID] = new Entity(entity);
            Document?.MarkModified(Id);
        }

        public IList<Guid> GetEntitySchemaGuids() => Entities.Keys.ToList();
    }
}
