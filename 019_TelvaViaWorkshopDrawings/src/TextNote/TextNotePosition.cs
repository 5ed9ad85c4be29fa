namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>Where notes go beside the dimension lines: none, in line with them, or below them.</summary>
    public enum TextNotePosition
    {
        None,
        Inline,
        Below,
    }
}
