using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings
{
    public class OpeningOverlayManager
    {
        public List<string> OverlappingOpeningUids { get; } = new List<string>();
    }
}
