using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>
    /// Switches and tolerances shared by the whole dimensioning engine (one assembly at a time).
    /// </summary>
    public static class GLOBAL_DIMENSION_SETTINGS
    {
        /// <summary>
        /// Faces, edges and points whose depths along a direction differ by no more than this
        /// (feet) are one depth group.
        /// </summary>
        public static double DEPTH_DELTA = 0.001;

        /// <summary>
        /// Only the solid with the largest volume is read from an element's geometry.
        /// </summary>
        public static bool USE_SINGLE_SOLID_WITH_MAX_VOLUME = true;

        /// <summary>
        /// Set from the current workshop configuration: true when it is a T4R configuration.
        /// </summary>
        public static bool CurrentConfigIsT4R = false;

        /// <summary>
        /// T4R configuration of solid elements: every solid of the element is read.
        /// </summary>
        public static bool CurrentConfigIsT4R_Solid = false;

        /// <summary>
        /// A chain that would only repeat the element's overall size (no reference but its two
        /// sides) is not made.
        /// </summary>
        public static bool EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT = true;

        /// <summary>
        /// The cut search keeps every face joined to a begin face, whatever the direction of the
        /// begin face's edge (off: only the two largest, and only across edges square to the view).
        /// </summary>
        public static bool CUT_CHANGES_02_26 = true;

        /// <summary>
        /// A square cut of two faces (a step) is also measured for depth, from both ends, and may be
        /// an opening.
        /// </summary>
        public static bool STANDART_CUT_AND_FROM_TWO_FACES = true;

        /// <summary>Only planar faces are gathered into cuts.</summary>
        public static bool INCLUDE_ONLY_PLANARFACES_IN_CUTS = true;

        /// <summary>Stirrups and ties are dimensioned like standard bars (off: standard bars only).</summary>
        public static bool REBARS_ENABLE_STIRRUPS = false;

        /// <summary>Underlines are drawn at nine tenths of the note width (notes measured a tenth too wide).</summary>
        public static bool TRY_TO_FIX_TEXNOTE_WIDTH_2015BUG = false;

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

        /// <summary>Section views read their elements' view geometry only (reset after each assembly).</summary>
        public static bool USE_VIEW_GEOMETRY_ONLY_FOR_SECTION_VIEWS = false;

        /// <summary>
        /// Marks whether the configuration being dimensioned is a T4R one (its name says so); the
        /// cut parsers read CurrentConfigIsT4R.
        /// </summary>
        public static void SetCurrentConfigurationT4R(DefaultWorkShopmanager config)
        {
            string name = config?.ConfigurationName ?? "";
            CurrentConfigIsT4R = name.ToUpperInvariant().Contains("T4R");
            CurrentConfigIsT4R_Solid = CurrentConfigIsT4R && name.ToUpperInvariant().Contains("SOLID");
        }

        /// <summary>The front view of structural framing may be flipped to the member's facing side.</summary>
        public static bool UseFrontViewFliping(Autodesk.Revit.DB.Element mainElement)
        {
            return mainElement?.Category?.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming;
        }
    }
}
