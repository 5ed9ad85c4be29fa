// Stand-in for the Revit API (Autodesk.Revit.DB): ElementId, Category, Parameter, Element and its
// locations, held in the plain in-memory model of Document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IComparable<ElementId>, IEquatable<ElementId>
    {
        public ElementId(int id) { Value = id; }
        public ElementId(long id) { Value = id; }
        public ElementId(BuiltInCategory category) { Value = (int)category; }
        public ElementId(BuiltInParameter parameter) { Value = (int)parameter; }
        public long Value { get; }
        public int IntegerValue => (int)Value;
        public static ElementId InvalidElementId => new ElementId(-1);
        public int Compare(ElementId other) => Value.CompareTo(other.Value);
        public int CompareTo(ElementId other) => Value.CompareTo(other.Value);
        public bool Equals(ElementId other) => !(other is null) && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public static bool operator <(ElementId a, ElementId b) => a.Value < b.Value;
        public static bool operator >(ElementId a, ElementId b) => a.Value > b.Value;
    }

    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public partial class Category
    {
        private static readonly Dictionary<BuiltInCategory, Category> known = new Dictionary<BuiltInCategory, Category>();
        public Category(BuiltInCategory builtInCategory, string name = null)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
            Name = name ?? builtInCategory.ToString().Replace("OST_", "");
            CategoryType = Name.EndsWith("Tags") || builtInCategory == BuiltInCategory.OST_Dimensions || builtInCategory == BuiltInCategory.OST_TextNotes
                ? CategoryType.Annotation : CategoryType.Model;
        }
        public ElementId Id { get; }
        public string Name { get; set; }
        public BuiltInCategory BuiltInCategory { get; }
        public CategoryType CategoryType { get; set; }
        public Category Parent { get; set; }
        public bool IsTagCategory => Name.EndsWith("Tags");
        public static Category GetCategory(Document document, BuiltInCategory category) => Of(category);
        public static Category GetCategory(Document document, ElementId categoryId) => Of((BuiltInCategory)categoryId.IntegerValue);
        /// <summary>Stand-in: one shared Category object per built-in category.</summary>
        public static Category Of(BuiltInCategory category)
        {
            lock (known)
            {
                if (!known.TryGetValue(category, out var c)) known[category] = c = new Category(category);
                return c;
            }
        }
    }

    public partial class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
        public ParameterType ParameterType { get; set; } = ParameterType.Text;
        public BuiltInParameter BuiltInParameter { get; set; } = BuiltInParameter.INVALID;
    }

    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, FamilyType, Image, MultilineText }

    public partial class Parameter
    {
        private object value;
        public Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Element = element;
            Definition = new InternalDefinition(name) { BuiltInParameter = builtIn };
            StorageType = storageType;
            Id = builtIn != BuiltInParameter.INVALID ? new ElementId(builtIn) : new ElementId(Math.Abs(name.GetHashCode() % 1000000) + 1000000);
        }
        public Element Element { get; }
        public Definition Definition { get; }
        public ElementId Id { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; set; }
        public bool IsShared { get; set; }
        public Guid GUID { get; set; }
        public bool HasValue => value != null;

        public string AsString() => StorageType == StorageType.String ? (string)value : null;
        public double AsDouble() => value is double d ? d : value is int i ? i : 0;
        public int AsInteger() => value is int i ? i : 0;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element?.Document?.GetElement(AsElementId())?.Name ?? AsElementId().ToString();
                default: return AsString();
            }
        }

        public bool Set(string v) { if (IsReadOnly || StorageType != StorageType.String) return false; return Write(v); }
        public bool Set(double v) { if (IsReadOnly || StorageType != StorageType.Double) return false; return Write(v); }
        public bool Set(int v)
        {
            if (IsReadOnly) return false;
            if (StorageType == StorageType.Double) return Write((double)v);
            return StorageType == StorageType.Integer && Write(v);
        }
        public bool Set(ElementId v) { if (IsReadOnly || StorageType != StorageType.ElementId) return false; return Write(v); }
        private bool Write(object v)
        {
            Element?.Document?.CheckModifiable(Element.Id);
            return Store(v);
        }
        /// <summary>Stand-in: stores a value whatever the read-only flag and the transaction (the model reader's way in).</summary>
        public bool Store(object v)
        {
            value = v;
            Element?.Document?.MarkModified(Element.Id, true);
            return true;
        }
    }

    public partial class ParameterSet : List<Parameter>
    {
        public ParameterSet() { }
        public ParameterSet(IEnumerable<Parameter> items) : base(items) { }
        public int Size => Count;
        public bool IsEmpty => Count == 0;
    }

    public partial class Element : IDisposable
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
            set { name = value; Document?.MarkModified(Id); }
        }
        public bool IsValidObject => Document != null && Document.Contains(Id);
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public ElementId AssemblyInstanceId { get; set; } = ElementId.InvalidElementId;
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public virtual ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetTypeId() => TypeId;
        public ElementId ChangeTypeId(ElementId typeId) { TypeId = typeId; Document?.MarkModified(Id); return Id; }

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
        public IList<Parameter> GetParameters(string name) => parameters.Where(p => p.Definition.Name == name).ToList();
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
        public Parameter get_Parameter(Guid guid) => parameters.FirstOrDefault(p => p.GUID == guid);
        public Parameter get_Parameter(Definition definition) => definition == null ? null : LookupParameter(definition.Name);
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
    }

    public abstract partial class Location
    {
        public Element Owner { get; internal set; }
        public abstract bool Move(XYZ translation);
        protected void Changed() { if (Owner != null) Owner.Document?.MarkModified(Owner.Id); }
    }

    public partial class LocationPoint : Location
    {
        private XYZ point;
        public LocationPoint(XYZ point, double rotation = 0) { this.point = point; Rotation = rotation; }
        public XYZ Point { get => point; set { point = value; Changed(); } }
        public double Rotation { get; private set; }
        public override bool Move(XYZ translation) { Point = point + translation; return true; }
    }

    public partial class LocationCurve : Location
    {
        private Curve curve;
        public LocationCurve(Curve curve) { this.curve = curve; }
        public Curve Curve { get => curve; set { curve = value; Changed(); } }
        public override bool Move(XYZ translation) { Curve = curve.CreateTransformed(Transform.CreateTranslation(translation)); return true; }
    }

    public partial class ElementArray : List<Element>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Element e) => Add(e);
        public Element get_Item(int i) => this[i];
    }

    public partial class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> items = new List<Element>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Element e) { if (items.Contains(e)) return false; items.Add(e); return true; }
        public bool Contains(Element e) => items.Contains(e);
        public void Clear() => items.Clear();
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
        public ElementSetIterator ForwardIterator() => new ElementSetIterator(items);
    }

    public partial class ElementSetIterator
    {
        private readonly IEnumerator<Element> e;
        public ElementSetIterator(IEnumerable<Element> items) { e = items.GetEnumerator(); }
        public bool MoveNext() => e.MoveNext();
        public object Current => e.Current;
        public void Reset() => e.Reset();
    }

    public partial class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> items = new List<Category>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public bool Insert(Category c) { if (items.Contains(c)) return false; items.Add(c); return true; }
        public bool Contains(Category c) => items.Any(x => x.Id == c.Id);
        public void Clear() => items.Clear();
        public IEnumerator<Category> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
