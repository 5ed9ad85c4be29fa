namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    /// <summary>
    /// An opening of a frame (a window, door or opening element in the host), found by the
    /// UniqueId of that element.
    /// </summary>
    public class FrameOpening
    {
        public string Uid { get; set; }
        public OpeningInstanceSettings InstanceSettings { get; set; } = new OpeningInstanceSettings();
        public OpeningHeader OpeningHeader { get; set; } = new OpeningHeader();
        public OpeningSill OpeningSill { get; set; } = new OpeningSill();
    }

    public class OpeningInstanceSettings
    {
        /// <summary>What goes when the opening's framing meets the end of the frame.</summary>
        public OpeningFrameEndIntersectsResolveType FrameEndIntersectionResolveType { get; set; }
    }

    public class OpeningHeader
    {
        public OpeningHeaderType HeaderType { get; set; }
    }

    public class OpeningSill
    {
        public OpeningSillType SillType { get; set; }
    }

    public enum OpeningFrameEndIntersectsResolveType
    {
        DeleteFrameEnd,
        DeleteOpeningElements
    }

    /// <summary>
    /// Header layouts: L, then the offsets of the header's pieces along Y, X, Y and Z.
    /// L0Y0X0Y1Z is the plain header, the one a sloped opening is framed with.
    /// </summary>
    public enum OpeningHeaderType
    {
        L0Y0X0Y1Z,
        L1Y0X0Y1Z
    }

    /// <summary>
    /// Sill layouts: S, then the offsets of the sill's pieces along Y and X. S0Y0X is the plain
    /// sill, the one a sloped opening is framed with.
    /// </summary>
    public enum OpeningSillType
    {
        S0Y0X,
        S1Y0X
    }

    /// <summary>A vertical segment of the frame together with the opening sill it stands under.</summary>
    public class SharedSegmentAndSill
    {
        public VerticalFrameSegment Segment { get; set; }
        public OpeningSill Sill { get; set; }
    }

    public static class FrameOpeningUtils
    {
        /// <summary>The frame's opening made for the element with this UniqueId, or null.</summary>
        public static FrameOpening FindOpening(TotalFrame frame, string openingId)
        {
            return frame.Openings.Find(o => o.Uid == openingId);
        }
    }
}
