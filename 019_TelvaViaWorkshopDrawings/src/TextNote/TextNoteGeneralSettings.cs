using TelvaVia.Common.Model;

namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The general settings of the text notes placed in workshop drawings.
    /// </summary>
    public class TextNoteGeneralSettings
    {
        /// <summary>The TextNoteType the notes are written with; an invalid id keeps the default.</summary>
        public DisplayModel TextNoteType { get; set; } = new DisplayModel();
    }
}
