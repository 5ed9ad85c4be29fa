namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The note a smart dimensions rule writes beside a dimension: the main note's formula and
    /// settings, and the note's text.
    /// </summary>
    public class TextNoteData
    {
        public TextNoteFormulaSettings MainTextNoteSettings { get; set; } = new TextNoteFormulaSettings();
        public TextNoteText TextNoteText { get; set; } = new TextNoteText();
    }
}
