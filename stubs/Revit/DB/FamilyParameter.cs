// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyParameter).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// IsReadOnly has no setter and stays false here, whereas Revit reports some family parameters
    /// as read-only.
    /// </summary>
    public class FamilyParameter
    {
        public BuiltInParameterGroup Group { get; internal set; } = BuiltInParameterGroup.INVALID;
        /// <summary>Only numeric parameters (length, angle, number) take formulas here.</summary>
        public bool CanAssignFormula => StorageType == StorageType.Double || StorageType == StorageType.Integer;

        public FamilyParameter(string name, StorageType storageType, ParameterType parameterType)
        {
            Definition = new InternalDefinition(name) { ParameterType = parameterType };
            StorageType = storageType;
        }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; }
        public string Formula { get; internal set; }
        public bool IsDeterminedByFormula => !string.IsNullOrEmpty(Formula);
    }
}
