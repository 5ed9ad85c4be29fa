/*
 * A bottom-chord segment whose length, offset and slope parameter names come from the BCH
 * templates filled with the segment index.
 */
using TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters;

namespace TelvaVia.Truss.AssemblyTT.RT.TrussData
{
    public class BottomChord : Chord
    {
        /// <summary>
        /// Index 2 gives BCH_L_2, BCH_O_2 and BCH_P_2.
        /// </summary>
        public BottomChord(int index)
            : base(index, TRUSS_FAMILY_GEN_PARAMETERS.BCH_L_Template, TRUSS_FAMILY_GEN_PARAMETERS.BCH_O_Template, TRUSS_FAMILY_GEN_PARAMETERS.BCH_P_Template)
        {
        }
    }
}
