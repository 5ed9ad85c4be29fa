using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.Cripples
{
    /// <summary>
    /// The cripple studs placed under (or over) one opening.
    /// </summary>
    public class CrippleStudManager
    {
        public List<VerticalFrameSegment> Cripples { get; } = new List<VerticalFrameSegment>();
    }
}
