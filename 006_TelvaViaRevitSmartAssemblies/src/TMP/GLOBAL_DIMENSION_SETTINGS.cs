namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>
    /// Switches and tolerances shared by the whole dimensioning engine (one assembly at a time).
    /// </summary>
    public static partial class GLOBAL_DIMENSION_SETTINGS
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
    }
}
