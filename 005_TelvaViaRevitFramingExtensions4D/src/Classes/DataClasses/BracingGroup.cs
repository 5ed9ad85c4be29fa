using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>Framing members braced together, by their UniqueIds.</summary>
    public class BracingGroup
    {
        public List<string> MemberUniqueIds { get; set; } = new List<string>();
    }
}
