namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The text settings of the note that goes with a measurement.
    /// </summary>
    public class TextNoteText
    {
        /// <summary>Fixed text of the note; written before the formula's value.</summary>
        public string Text { get; set; } = "";
    }
}
