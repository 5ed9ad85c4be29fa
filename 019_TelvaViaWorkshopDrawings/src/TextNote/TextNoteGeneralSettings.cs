namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// The general settings of the text notes placed in workshop drawings.
    /// </summary>
    public partial class TextNoteGeneralSettings
    {
    }
}
