namespace TelvaVia.WorkshopDrawings.TextNote
{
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
