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
}
