using TelvaVia.Common.Model;

namespace TelvaVia.WorkshopDrawings.TextNote
{
    public partial class TextNoteGeneralSettings
    {
        /// <summary>The TextNoteType the notes are written with; an invalid id keeps the default.</summary>
        public DisplayModel TextNoteType { get; set; } = new DisplayModel();
    }
}
