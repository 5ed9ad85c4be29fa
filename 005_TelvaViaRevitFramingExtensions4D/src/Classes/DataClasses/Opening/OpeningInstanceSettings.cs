namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public class OpeningInstanceSettings
    {
        /// <summary>What goes when the opening's framing meets the end of the frame.</summary>
        public OpeningFrameEndIntersectsResolveType FrameEndIntersectionResolveType { get; set; }
    }
}
