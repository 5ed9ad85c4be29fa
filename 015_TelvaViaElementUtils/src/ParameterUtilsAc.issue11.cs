using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ParameterUtilsAc
    {
        /// <summary>
        /// The family document's parameter of that name, null when the manager or the parameter is missing.
        /// </summary>
        public static FamilyParameter GetParameter(FamilyManager familyManager, string name)
        {
            if (familyManager == null || string.IsNullOrEmpty(name))
                return null;
            return familyManager.get_Parameter(name);
        }
    }
}
