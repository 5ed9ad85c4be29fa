namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The text settings of the note that goes with a measurement.
    /// </summary>
    public partial class TextNoteText
    {
    }
}
