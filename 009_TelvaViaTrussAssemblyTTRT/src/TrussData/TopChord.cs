/*
 * A top-chord segment whose length, offset and slope parameter names come from the TCH templates
 * filled with the segment index.
 */
using TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters;

namespace TelvaVia.Truss.AssemblyTT.RT.TrussData
{
    public class TopChord : Chord
    {
        /// <summary>
        /// Index 1 gives TCH_L_1, TCH_O_1 and TCH_P_1.
        /// </summary>
        public TopChord(int index)
            : base(index, TRUSS_FAMILY_GEN_PARAMETERS.TCH_L_Template, TRUSS_FAMILY_GEN_PARAMETERS.TCH_O_Template, TRUSS_FAMILY_GEN_PARAMETERS.TCH_P_Template)
        {
        }
    }
}
