namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A vertical member of a frame, from its bottom to its top point.
    /// </summary>
    public class VerticalFrameSegment
    {
        public XYZSerializable Bottom { get; set; } = new XYZSerializable();
        public XYZSerializable Top { get; set; } = new XYZSerializable();
    }
}
