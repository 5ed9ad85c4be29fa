using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public static partial class GLOBAL_DIMENSION_SETTINGS
    {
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
    }
}

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public static partial class GLOBAL_DIMENSION_SETTINGS
    {
        /// <summary>The front view of structural framing may be flipped to the member's facing side.</summary>
        public static bool UseFrontViewFliping(Autodesk.Revit.DB.Element mainElement)
        {
            return mainElement?.Category?.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming;
        }
    }
}
