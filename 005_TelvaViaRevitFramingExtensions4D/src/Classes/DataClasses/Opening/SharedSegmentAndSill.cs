namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    /// <summary>A vertical segment of the frame together with the opening sill it stands under.</summary>
    public class SharedSegmentAndSill
    {
        public VerticalFrameSegment Segment { get; set; }
        public OpeningSill Sill { get; set; }
    }
}
