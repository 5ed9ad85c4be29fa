// Stand-in for the Revit API (Autodesk.Revit.DB.Document): a plain in-memory model that holds elements
// by id and records which ids were added, changed and deleted. As in Revit, a change (creating, changing or
// deleting an element) is refused while no transaction is open; AddElement, the stand-in's way to load a
// model, is not. Where a change is checked, what it undoes is recorded, so that a transaction, sub-transaction
// or group rolled back discards what was done since it started, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class Document : IDisposable
    {
        private readonly Dictionary<long, Element> elements = new Dictionary<long, Element>();
        private long nextId = 1000;

        public Document() { Create = new Autodesk.Revit.Creation.Document(this); }

        public string Title { get; set; } = "Model";
        public string PathName { get; set; } = "";
        public bool IsFamilyDocument { get; set; }
        public bool IsModified => Added.Count + Modified.Count + Deleted.Count > 0;
        public bool IsModifiable => OpenTransaction != null;
        public Autodesk.Revit.Creation.Document Create { get; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; set; } = new Autodesk.Revit.ApplicationServices.Application();
        public View ActiveView { get; set; }
        public Transaction OpenTransaction { get; internal set; }

        /// <summary>Stand-in: every element of the model.</summary>
        public IEnumerable<Element> Elements => elements.Values.ToList();
        /// <summary>Stand-in: what changed since the model was loaded (or since ResetChanges).</summary>
        public SortedSet<long> Added { get; } = new SortedSet<long>();
        public SortedSet<long> Modified { get; } = new SortedSet<long>();
        public SortedSet<long> Deleted { get; } = new SortedSet<long>();
        public void ResetChanges() { Added.Clear(); Modified.Clear(); Deleted.Clear(); }

        /// <summary>Stand-in: puts an element into the model; an element without an id gets the next free one.</summary>
        public T AddElement<T>(T element, long id = -1) where T : Element
        {
            if (id < 0) id = element.Id != ElementId.InvalidElementId && !elements.ContainsKey(element.Id.Value) ? element.Id.Value : nextId;
            nextId = Math.Max(nextId, id + 1);
            element.Id = new ElementId(id);
            element.Document = this;
            if (string.IsNullOrEmpty(element.UniqueId)) element.UniqueId = Guid.NewGuid() + "-" + id.ToString("x8");
            elements[id] = element;
            if (OpenTransaction != null) undo.Add(() => elements.Remove(id));
            Added.Add(id);
            parameterBindings?.BindTo(element);
            return element;
        }

        /// <summary>Stand-in: an element that a Revit API call creates; refused outside a transaction.</summary>
        internal T AddNew<T>(T element) where T : Element
        {
            CheckModifiable();
            return AddElement(element);
        }

        /// <summary>Stand-in: refuses a change to the model (to an element of it, when one is named) while no transaction is open.</summary>
        internal void CheckModifiable(ElementId id = null)
        {
            if (OpenTransaction == null && (id == null || Contains(id)))
                throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException("The document cannot be modified outside a transaction: " + Title + ".");
            if (Contains(id) && recorded.Add(id.Value)) undo.Add(Snapshot(elements[id.Value]));
        }

        private readonly List<Action> undo = new List<Action>();
        private readonly HashSet<long> recorded = new HashSet<long>();

        /// <summary>Stand-in: the point a transaction, sub-transaction or group starts at; the action returned
        /// undoes what was done since, and puts back what Added, Modified and Deleted held.</summary>
        internal Action Mark()
        {
            recorded.Clear();
            int count = undo.Count;
            var sets = new[] { Added, Modified, Deleted }.Select(set => set.ToList()).ToList();
            return () =>
            {
                for (int i = undo.Count - 1; i >= count; i--) undo[i]();
                if (undo.Count > count) undo.RemoveRange(count, undo.Count - count);
                recorded.Clear();
                var now = new[] { Added, Modified, Deleted };
                for (int i = 0; i < 3; i++) { now[i].Clear(); now[i].UnionWith(sets[i]); }
            };
        }

        /// <summary>Stand-in: the element's own fields, its parameters' and its location's, to be put back as they are now.</summary>
        private static Action Snapshot(Element e)
        {
            var parts = new List<object> { e, e.Location }.Concat(e.parameters).Where(o => o != null).ToList();
            var fields = parts.Select(o => FieldsOf(o.GetType()).Select(f => (o, f, value: CopyOf(f.GetValue(o)))).ToList()).SelectMany(x => x).ToList();
            return () => fields.ForEach(x => x.f.SetValue(x.o, CopyOf(x.value)));
        }

        private static IEnumerable<System.Reflection.FieldInfo> FieldsOf(System.Type type)
        {
            for (; type != null; type = type.BaseType)
                foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>A copy of a list, set or dictionary (so later changes to it don't reach the snapshot); other values as they are.</summary>
        private static object CopyOf(object value) =>
            value is System.Collections.IEnumerable && value.GetType().IsClass && value.GetType().Namespace == "System.Collections.Generic"
                ? value.GetType().GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInterface
                    && c.GetParameters()[0].ParameterType.IsInstanceOfType(value)).Invoke(new[] { value })
                : value;

        internal void MarkModified(ElementId id, bool loading = false)
        {
            if (!loading) CheckModifiable(id);
            if (id != null && elements.ContainsKey(id.Value) && !Added.Contains(id.Value)) Modified.Add(id.Value);
        }

        public bool Contains(ElementId id) => id != null && elements.ContainsKey(id.Value);
        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.Value, out var e) ? e : null;
        public Element GetElement(string uniqueId) => elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId id)
        {
            var removed = new List<ElementId>();
            if (id == null || !elements.TryGetValue(id.Value, out var e)) return removed;
            CheckModifiable(id);
            elements.Remove(id.Value);
            undo.Add(() => elements[id.Value] = e);
            removed.Add(id);
            if (!Added.Remove(id.Value)) Deleted.Add(id.Value);
            Modified.Remove(id.Value);
            // what is hosted by or nested in the deleted element goes with it, and so do the viewports showing a deleted view
            foreach (var dependent in elements.Values.Where(x => x.HostId == id || (x as FamilyInstance)?.SuperComponentId == id || (x as Viewport)?.ViewId == id).ToList())
                removed.AddRange(Delete(dependent.Id));
            return removed;
        }
        public ICollection<ElementId> Delete(ICollection<ElementId> ids) => ids.ToList().SelectMany(Delete).ToList();

        /// <summary>Stand-in: a copy of an element added to the model under a new id.</summary>
        public Element CopyElementObject(Element source)
        {
            var copy = source.CloneForCopy();
            copy.Id = ElementId.InvalidElementId;
            copy.UniqueId = "";
            return AddNew(copy);
        }

        public void Regenerate() { }
        public bool Close(bool saveModified = false) => true;
        public void Dispose() { }

        private BindingMap parameterBindings;
        public BindingMap ParameterBindings => parameterBindings ?? (parameterBindings = new BindingMap(this));

        private Settings settings;
        public Settings Settings => settings ?? (settings = new Settings());
        public DisplayUnit DisplayUnitSystem { get; } = DisplayUnit.METRIC;

        /// <summary>Loads a family file; false, and no family, when a family of that name is already loaded.</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            CheckModifiable();
            var name = Path.GetFileNameWithoutExtension(filename);
            if (Elements.OfType<Family>().Any(f => f.Name == name)) return false;
            var root = XDocument.Load(filename).Root;
            var category = Category.Of((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)root.Attribute("category") ?? "OST_GenericModel"));
            family = AddElement(new Family { Name = name, Category = category });
            foreach (var p in root.Elements("Parameter"))
            {
                var text = (string)p.Attribute("value");
                var bip = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("builtin") ?? "INVALID");
                object value = (string)p.Attribute("type") == "Double" ? double.Parse(text, CultureInfo.InvariantCulture)
                    : (string)p.Attribute("type") == "Integer" ? (object)int.Parse(text) : text;
                family.SetParameter((string)p.Attribute("name"), value, bip);
            }
            foreach (var s in root.Elements("Symbol"))
                AddElement(new FamilySymbol { Name = (string)s.Attribute("name"), Family = family, Category = category });
            return true;
        }

        public ElementId GetDefaultElementTypeId(ElementTypeGroup group)
        {
            System.Type type = group == ElementTypeGroup.LinearDimensionType ? typeof(DimensionType) : typeof(TextNoteType);
            return new FilteredElementCollector(this).OfClass(type).FirstElementId() ?? ElementId.InvalidElementId;
        }

        private FamilyManager familyManager;
        /// <summary>The family document's parameters and types; null in a project document.</summary>
        public FamilyManager FamilyManager => IsFamilyDocument ? familyManager ?? (familyManager = new FamilyManager()) : null;

        public Units GetUnits() => new Units(DisplayUnitSystem);
    }
}
