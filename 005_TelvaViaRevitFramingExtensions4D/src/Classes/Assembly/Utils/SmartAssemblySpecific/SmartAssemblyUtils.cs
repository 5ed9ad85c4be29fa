using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific
{
    public static class SmartAssemblyUtils
    {
        /// <summary>
        /// What an assembly's mass and gravity point are made of: its model members; annotations, views,
        /// nested assemblies and elements without a category are left out.
        /// </summary>
        public static bool IsElementAllowedForGravityPointCalculation(Element element)
        {
            if (element?.Category == null || element.Category.CategoryType != CategoryType.Model)
            {
                return false;
            }
            return !(element is AssemblyInstance);
        }
    }
}
