using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using TelvaVia.Revit.SmartAssemblies.TMP;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services
{
    /// <summary>
    /// Lets through the elements a Smart Assembly can be made of (existing assemblies, and elements
    /// of the assembly categories), and with checkGenericModels only the generic models whose family
    /// is marked for it.
    /// </summary>
    public class ElementsForAssemblySelectionFilter : ISelectionFilter
    {
        private readonly bool _checkGenericModels;

        public ElementsForAssemblySelectionFilter(bool checkGenericModels)
        {
            _checkGenericModels = checkGenericModels;
        }

        public bool AllowElement(Element elem)
        {
            if (elem is AssemblyInstance)
            {
                return true;
            }
            if (elem?.Category == null || !GLOBAL_DIMENSION_SETTINGS.GetAllowedCategoryHashSet().Contains(elem.Category.Id.IntegerValue))
            {
                return false;
            }
            if (_checkGenericModels && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
            {
                Family family = (elem as FamilyInstance)?.Symbol?.Family;
                Parameter p = family?.get_Parameter((BuiltInParameter)(-1013441));
                return p != null && p.AsInteger() == 1;
            }
            return true;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
