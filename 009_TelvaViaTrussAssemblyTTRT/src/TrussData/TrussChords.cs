using System.Collections.Generic;

namespace TelvaVia.Truss.AssemblyTT.RT.TrussData
{
    /// <summary>
    /// The chords of one side of a truss, in order from the first segment.
    /// </summary>
    public class TrussChords<T> where T : Chord
    {
        public List<T> Chords { get; set; } = new List<T>();
    }
}
