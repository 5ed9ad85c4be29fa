// Stand-in for the Revit API (Autodesk.Revit.DB): adding parameters to a family document
// (FamilyManager.AddParameter), whether a formula can be given (FamilyParameter.CanAssignFormula),
// and the family document's FamilyManager.
using System;

namespace Autodesk.Revit.DB
{
    public partial class FamilyParameter
    {
        public BuiltInParameterGroup Group { get; internal set; } = BuiltInParameterGroup.INVALID;
        /// <summary>Only numeric parameters (length, angle, number) take formulas here.</summary>
        public bool CanAssignFormula => StorageType == StorageType.Double || StorageType == StorageType.Integer;
    }

    public partial class FamilyManager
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
    }

    public partial class Document
    {
        private FamilyManager familyManager;
        /// <summary>The family document's parameters and types; null in a project document.</summary>
        public FamilyManager FamilyManager => IsFamilyDocument ? familyManager ?? (familyManager = new FamilyManager()) : null;
    }
}
