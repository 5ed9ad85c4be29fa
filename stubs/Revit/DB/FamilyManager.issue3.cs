// Stand-in for the Revit API (Autodesk.Revit.DB): a family document's parameters and types
// (FamilyManager, FamilyParameter, FamilyType) and the definition of an element's own parameters
// (InternalDefinition).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class InternalDefinition : Definition
    {
        public InternalDefinition(string name) : base(name) { }
    }

    public partial class FamilyParameter
    {
        public FamilyParameter(string name, StorageType storageType, ParameterType parameterType)
        {
            Definition = new InternalDefinition(name) { ParameterType = parameterType };
            StorageType = storageType;
        }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; set; }
        public string Formula { get; internal set; }
        public bool IsDeterminedByFormula => !string.IsNullOrEmpty(Formula);
    }

    public partial class FamilyParameterSet : List<FamilyParameter>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
    }

    /// <summary>Stand-in: one type of the family, holding a value per family parameter.</summary>
    public partial class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> values = new Dictionary<FamilyParameter, object>();
        public FamilyType(string name) { Name = name; }
        public string Name { get; }
        public bool HasValue(FamilyParameter p) => values.ContainsKey(p);
        public double? AsDouble(FamilyParameter p) => values.TryGetValue(p, out var v) && v is double d ? d : (double?)null;
        public int? AsInteger(FamilyParameter p) => values.TryGetValue(p, out var v) && v is int i ? i : (int?)null;
        public string AsString(FamilyParameter p) => values.TryGetValue(p, out var v) ? v as string : null;
        public ElementId AsElementId(FamilyParameter p) => values.TryGetValue(p, out var v) ? v as ElementId : null;
        public string AsValueString(FamilyParameter p) =>
            values.TryGetValue(p, out var v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
    }

    /// <summary>Stand-in: the parameters of a family document; Set and SetFormula act on CurrentType.</summary>
    public partial class FamilyManager
    {
        public FamilyManager() { CurrentType = new FamilyType(""); }
        public FamilyParameterSet Parameters { get; } = new FamilyParameterSet();
        public FamilyType CurrentType { get; set; }
        public FamilyParameter get_Parameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);

        public void Set(FamilyParameter p, double value) => Store(p, StorageType.Double, value);
        public void Set(FamilyParameter p, int value) => Store(p, p.StorageType == StorageType.Double ? StorageType.Double : StorageType.Integer, p.StorageType == StorageType.Double ? (object)(double)value : value);
        public void Set(FamilyParameter p, string value) => Store(p, StorageType.String, value);
        public void Set(FamilyParameter p, ElementId value) => Store(p, StorageType.ElementId, value);
        public void SetFormula(FamilyParameter p, string formula) { p.Formula = formula; }

        private void Store(FamilyParameter p, StorageType type, object value)
        {
            if (p.StorageType != type) throw new ArgumentException("The parameter's storage type is " + p.StorageType + ", not " + type + ".");
            if (p.IsReadOnly || p.IsDeterminedByFormula) throw new InvalidOperationException("The parameter is read-only or determined by a formula.");
            if (CurrentType == null) throw new InvalidOperationException("The family has no current type.");
            CurrentType.values[p] = value;
        }
    }
}
