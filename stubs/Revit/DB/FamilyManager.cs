// Stand-in for the Revit API (Autodesk.Revit.DB): adding parameters to a family document
// (FamilyManager.AddParameter), whether a formula can be given (FamilyParameter.CanAssignFormula),
// and the family document's FamilyManager.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Keeps parameters in a list and each value in CurrentType's dictionary, and checks for no
    /// open transaction. Unlike Revit, SetFormula here stores any string without parsing it or
    /// checking CanAssignFormula, and Store then refuses that parameter.
    /// </summary>
    public class FamilyManager
    {
        /// <summary>Adds a parameter of that name; a name the family already has is refused, as in Revit.</summary>
        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            if (get_Parameter(parameterName) != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The family already has a parameter named " + parameterName + ".");
            var storage = parameterType == ParameterType.Text || parameterType == ParameterType.URL || parameterType == ParameterType.MultilineText ? StorageType.String
                : parameterType == ParameterType.Integer || parameterType == ParameterType.YesNo ? StorageType.Integer : StorageType.Double;
            var p = new FamilyParameter(parameterName, storage, parameterType) { Group = parameterGroup };
            Parameters.Add(p);
            return p;
        }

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
