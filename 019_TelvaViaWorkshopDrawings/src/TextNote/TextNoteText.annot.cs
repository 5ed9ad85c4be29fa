namespace TelvaVia.WorkshopDrawings.TextNote
{
    public partial class TextNoteText
    {
        /// <summary>Fixed text of the note; written before the formula's value.</summary>
        public string Text { get; set; } = "";
    }
}
