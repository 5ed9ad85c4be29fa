using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins
{
    public static class TemporalyFindTypesByIdCustomConnectionHelper
    {
        /// <summary>
        /// A member whose stored type the checker does not allow falls back to the frame's
        /// standard type.
        /// </summary>
        public static void CheckTypes(CustomJoinVm vm, TypesChecker checker)
        {
            foreach (CustomJoinItemWithType item in vm.Connection.Definition.Items)
            {
                if (item.TypeDefinition != null && !checker.IsAllowed(item.TypeDefinition.FamilyName, item.TypeDefinition.TypeName))
                    item.TypeDefinition = null;
            }
        }
    }
}
