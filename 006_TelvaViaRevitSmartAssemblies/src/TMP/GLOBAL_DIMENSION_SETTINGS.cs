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
    }
}
