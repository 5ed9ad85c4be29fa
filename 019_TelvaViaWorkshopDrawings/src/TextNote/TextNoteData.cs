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

    /// <summary>
    /// A note built by a formula: "[Count]" and "[parameter]" tokens take their values from the
    /// dimensioned elements; TextNoteSettings gives the note type.
    /// </summary>
    public class TextNoteFormulaSettings
    {
        public string Formula { get; set; } = "";
        public TextNoteGeneralSettings TextNoteSettings { get; set; } = new TextNoteGeneralSettings();
    }
}
