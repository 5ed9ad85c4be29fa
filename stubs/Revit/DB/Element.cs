// Stand-in for the Revit API (Autodesk.Revit.DB): ElementId, Category, Parameter, Element and its
// locations, held in the plain in-memory model of Document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element : IDisposable
    {
        internal List<Parameter> parameters = new List<Parameter>();
        private string name = "";
        private Location location;

        public Element() { }
        public Element(Document document) { document?.AddElement(this); }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = "";
        public Category Category { get; set; }
        public virtual string Name
        {
            get => name;
            set { Document?.MarkModified(Id); name = value; }
        }
        public bool IsValidObject => Document != null && Document.Contains(Id);
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public ElementId AssemblyInstanceId { get; set; } = ElementId.InvalidElementId;
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public virtual ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetTypeId() => TypeId;
        public ElementId ChangeTypeId(ElementId typeId) { Document?.MarkModified(Id); TypeId = typeId; return Id; }

        public Location Location
        {
            get => location;
            set { location = value; if (value != null) value.Owner = this; }
        }

        /// <summary>Stand-in: the axis-aligned box of the element in model coordinates.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }
        public BoundingBoxXYZ get_BoundingBox(View view) => BoxInView(view) ?? (BoundingBox == null ? null : new BoundingBoxXYZ { Min = BoundingBox.Min, Max = BoundingBox.Max });
        /// <summary>Stand-in: the box of an element whose box depends on the view (a tag); null for the others.</summary>
        protected virtual BoundingBoxXYZ BoxInView(View view) => null;

        public ParameterSet Parameters => new ParameterSet(parameters);
        public IList<Parameter> GetOrderedParameters() => parameters.ToList();
        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            var p = parameters.FirstOrDefault(x => x.Definition.BuiltInParameter == parameterId);
            if (p != null) return p;
            switch (parameterId)
            {
                case BuiltInParameter.ELEM_TYPE_PARAM: return Derived(parameterId, StorageType.ElementId, TypeId);
                case BuiltInParameter.ELEM_FAMILY_PARAM:
                    return Derived(parameterId, StorageType.ElementId, (Document?.GetElement(TypeId) as FamilySymbol)?.Family?.Id ?? ElementId.InvalidElementId);
                case BuiltInParameter.ELEM_CATEGORY_PARAM: return Derived(parameterId, StorageType.ElementId, Category?.Id ?? ElementId.InvalidElementId);
                case BuiltInParameter.ID_PARAM: return Derived(parameterId, StorageType.ElementId, Id);
                default: return null;
            }
        }
        private Parameter Derived(BuiltInParameter bip, StorageType type, object value)
        {
            var p = new Parameter(null, bip.ToString(), type, bip) { IsReadOnly = true };
            p.Store(value);
            return p;
        }

        /// <summary>Stand-in: adds (or finds) a parameter on this element; the model reader and tests build elements with it.</summary>
        public Parameter AddParameter(string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            var p = builtIn != BuiltInParameter.INVALID
                ? parameters.FirstOrDefault(x => x.Definition.BuiltInParameter == builtIn)
                : parameters.FirstOrDefault(x => x.Definition.Name == name);
            if (p == null) parameters.Add(p = new Parameter(this, name, storageType, builtIn));
            return p;
        }
        /// <summary>Stand-in: adds a parameter and stores its value (string, double, int or ElementId).</summary>
        public Parameter SetParameter(string name, object value, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            var type = value is double ? StorageType.Double : value is int ? StorageType.Integer : value is ElementId ? StorageType.ElementId : StorageType.String;
            var p = AddParameter(name, type, builtIn);
            p.Store(value);
            return p;
        }

        public virtual ICollection<ElementId> GetDependentElements(ElementFilter filter) =>
            Document.Elements.Where(e => e.HostId == Id && (filter == null || filter.PassesFilter(e))).Select(e => e.Id).ToList();
        /// <summary>Stand-in: the element this one is hosted by, or belongs to.</summary>
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;

        public void Dispose() { }
        public override string ToString() => $"{GetType().Name} {Id} {Name}";

        public static ChangeType GetChangeTypeElementAddition() => ChangeType.Addition;

        /// <summary>Stand-in: a member-wise copy with its own parameters and location.</summary>
        internal Element CloneForCopy()
        {
            var copy = (Element)MemberwiseClone();
            copy.Document = null;
            copy.parameters = parameters.Select(p => p.CopyTo(copy)).ToList();
            if (Location is LocationPoint lp) copy.Location = new LocationPoint(lp.Point, lp.Rotation);
            else if (Location is LocationCurve lc) copy.Location = new LocationCurve(lc.Curve);
            return copy;
        }

        public bool IsHidden(View view) => view != null && view.HiddenIds.Contains(Id);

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
            Document?.MarkModified(Id);
            Entities[entity.SchemaGUID] = new Entity(entity);
        }

        public virtual GeometryElement get_Geometry(Options options)
        {
            var solid = GetBoxSolid();
            return solid == null ? null : new GeometryElement(new GeometryObject[] { solid });
        }
        private Solid boxSolid;
        private BoundingBoxXYZ boxOf;
        /// <summary>Stand-in: the box solid of the element's bounding box (kept while the box is the same, so references stay stable).</summary>
        public Solid GetBoxSolid()
        {
            if (BoundingBox == null) return null;
            if (boxSolid == null || !ReferenceEquals(boxOf, BoundingBox)) { boxSolid = Solid.CreateBox(BoundingBox.Min, BoundingBox.Max, this); boxOf = BoundingBox; }
            return boxSolid;
        }

        /// <summary>Stand-in: ids of the void instances that cut this element.</summary>
        public List<ElementId> CuttingVoidIds { get; } = new List<ElementId>();

        /// <summary>Material ids of the element's geometry (paint materials: none in the stand-in).</summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            if (returnPaintMaterials) return new List<ElementId>();
            var id = BoxMaterialId();
            return id == ElementId.InvalidElementId ? new List<ElementId>() : new List<ElementId> { id };
        }

        /// <summary>Stand-in: the element's material, from its structural material or material parameter, else its type's.</summary>
        internal ElementId BoxMaterialId()
        {
            foreach (var e in new[] { this, Document?.GetElement(TypeId) })
            {
                if (e == null) continue;
                foreach (var bip in new[] { BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, BuiltInParameter.MATERIAL_ID_PARAM })
                {
                    var id = e.parameters.FirstOrDefault(p => p.Definition.BuiltInParameter == bip)?.AsElementId();
                    if (id != null && id != ElementId.InvalidElementId) return id;
                }
            }
            return ElementId.InvalidElementId;
        }

        public GeometryObject GetGeometryObjectFromReference(Reference reference) => reference?.Target;
    }
}
