namespace TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters
{
    /// <summary>
    /// Names of the generated truss family's parameters. A template takes the segment index as {0}:
    /// TCH = top chord, BCH = bottom chord; L = horizontal length, P = slope angle, O = offset,
    /// H = height (L/R = left/right end of a segment), SUM_L = length up to the segment, VW = web
    /// height at a node.
    /// </summary>
    public static class TRUSS_FAMILY_GEN_PARAMETERS
    {
        public const string TCH_L_Template = "TCH_L_{0}";
        public const string TCH_P_Template = "TCH_P_{0}";
        public const string TCH_O_Template = "TCH_O_{0}";
        public const string TCH_H_Template = "TCH_H_{0}";
        public const string TCH_H_L_Template = "TCH_H_{0}L";
        public const string TCH_H_R_Template = "TCH_H_{0}R";
        public const string TCH_HR_Template = "TCH_HR";
        public const string TCH_SUM_L_Template = "TCH_SUM_L_{0}";

        public const string BCH_L_Template = "BCH_L_{0}";
        public const string BCH_P_Template = "BCH_P_{0}";
        public const string BCH_O_Template = "BCH_O_{0}";
        public const string BCH_H_L_Template = "BCH_H_L_{0}";
        public const string BCH_H_R_Template = "BCH_H_R_{0}";
        public const string BCH_HR_1L_Template = "BCH_HR_1L";
        public const string BCH_SUM_L_Template = "BCH_SUM_L_{0}";

        public const string VW_HT_Template = "VW_HT_{0}";
        public const string VW_HB_Template = "VW_HB_{0}";

        /// <summary>Height of the truss at its start.</summary>
        public const string H_D = "H_D";
        /// <summary>Yes/no: the bottom chord offsets are measured from the level.</summary>
        public const string BCH_Offset_from_Level = "BCH_Offset_from_Level";

        /// <summary>
        /// Top-chord heights per segment as left and right values joined by offsets; off, one height
        /// chain (TCH_H_n).
        /// </summary>
        public static bool UseTopChordFormulasWithOffsets = true;
    }
}
