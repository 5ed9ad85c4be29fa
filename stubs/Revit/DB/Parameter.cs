// Stand-in for the Revit API (Autodesk.Revit.DB.Parameter).
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        internal Parameter CopyTo(Element owner)
        {
            var p = new Parameter(owner, Definition.Name, StorageType, Definition.BuiltInParameter) { IsReadOnly = IsReadOnly, IsShared = IsShared, GUID = GUID };
            p.value = value;
            return p;
        }

        private object value;
        public Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Element = element;
            Definition = new InternalDefinition(name) { BuiltInParameter = builtIn };
            StorageType = storageType;
            // Ids of parameters that are not built in come from hashing the name into 1000000 to
            // 1999999: for a hash of -1234567, % 1000000 gives -234567, Abs gives 234567, and
            // adding 1000000 gives 1234567. Revit uses the parameter element's id.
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
                // Gives a plain number, with none of Revit's unit formatting.
                case StorageType.Double: return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element?.Document?.GetElement(AsElementId())?.Name ?? AsElementId().ToString();
                default: return AsString();
            }
        }

        /// <summary>
        /// A read-only parameter gives false here, whereas Revit throws InvalidOperationException.
        /// </summary>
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
}
