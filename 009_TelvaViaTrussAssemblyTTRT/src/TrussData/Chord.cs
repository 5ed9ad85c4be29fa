using TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters;

namespace TelvaVia.Truss.AssemblyTT.RT.TrussData
{
    /// <summary>
    /// One chord segment: its horizontal length, offset and slope, and the names of the family
    /// parameters of its segment index that hold them.
    /// </summary>
    public abstract class Chord
    {
        protected Chord(int index, string lengthTemplate, string offsetTemplate, string slopeTemplate)
        {
            LengthParameterName = string.Format(lengthTemplate, index);
            OffsetParameterName = string.Format(offsetTemplate, index);
            SlopeParameterName = string.Format(slopeTemplate, index);
        }

        public double HorizontalLength { get; set; }
        public double Offset { get; set; }
        public double Slope { get; set; }
        public string LengthParameterName { get; }
        public string OffsetParameterName { get; }
        public string SlopeParameterName { get; }
    }
}
