using System.Collections.Generic;

namespace TelvaVia.Truss.AssemblyTT.RT.TrussData
{
    /// <summary>
    /// The bottom and top chords of one truss, each chord with its sizes and the family parameters
    /// they are written to.
    /// </summary>
    public class TrussChordData
    {
        public TrussChords<BottomChord> BottomChords { get; set; } = new TrussChords<BottomChord>();
        public TrussChords<TopChord> TopChords { get; set; } = new TrussChords<TopChord>();
    }
}
