namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public static class FrameOpeningUtils
    {
        /// <summary>The frame's opening made for the element with this UniqueId, or null.</summary>
        public static FrameOpening FindOpening(TotalFrame frame, string openingId)
        {
            return frame.Openings.Find(o => o.Uid == openingId);
        }
    }
}
