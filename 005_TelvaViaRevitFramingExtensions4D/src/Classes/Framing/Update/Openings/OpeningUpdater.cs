using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings
{
    /// <summary>
    /// State shared by the opening updaters of one framing run.
    /// </summary>
    public static class OpeningUpdater
    {
        /// <summary>Openings whose framing overlaps another opening's.</summary>
        public static OpeningOverlayManager OverlayManagerSingelton { get; set; } = new OpeningOverlayManager();

        /// <summary>Top cripples already placed, to which bottom cripples are aligned.</summary>
        public static List<VerticalFrameSegment> _topCripplesFroBottomCrippleAllign = new List<VerticalFrameSegment>();
    }
}
