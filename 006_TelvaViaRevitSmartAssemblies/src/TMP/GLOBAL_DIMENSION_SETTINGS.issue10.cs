using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public static partial class GLOBAL_DIMENSION_SETTINGS
    {
        /// <summary>Generic models can be made into assemblies.</summary>
        public static bool AllowGenericModel = true;

        /// <summary>The views a new assembly opened are closed after it is made.</summary>
        public static bool CLOSE_ASSEMBLY_VIEWS = true;

        /// <summary>The categories whose elements Smart Assemblies are made of.</summary>
        public static readonly BuiltInCategory[] AssemblyCategories =
        {
            BuiltInCategory.OST_Walls, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs, BuiltInCategory.OST_Columns,
            BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_Parts, BuiltInCategory.OST_StructuralFoundation,
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns,
        };

        public static HashSet<int> GetAllowedCategoryHashSet()
        {
            return new HashSet<int>(AssemblyCategories.Where(c => AllowGenericModel || c != BuiltInCategory.OST_GenericModel).Select(c => (int)c));
        }

        public static List<Category> GetValidCategoriesForAssembly(Document document)
        {
            return GetAllowedCategoryHashSet().Select(id => Category.GetCategory(document, new ElementId(id))).ToList();
        }

        /// <summary>The assembly categories and the assemblies and sheets, which carry the assembly's shared parameters.</summary>
        public static List<Category> GetCategoriesForSharedParameters(Document document)
        {
            List<Category> categories = GetValidCategoriesForAssembly(document);
            categories.Add(Category.GetCategory(document, BuiltInCategory.OST_Assemblies));
            categories.Add(Category.GetCategory(document, BuiltInCategory.OST_Sheets));
            return categories;
        }
    }
}
