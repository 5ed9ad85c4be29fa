using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers.TextNote
{
    /// <summary>
    /// Wraps the general text note settings for the editor; displayFullTextNoteSetting tells the
    /// view whether to show the full set of text note settings.
    /// </summary>
    public class TextNoteGeneralSettingsWrapper : ModelWrapper<TextNoteGeneralSettings>
    {
        public TextNoteGeneralSettingsWrapper(TextNoteGeneralSettings model, bool displayFullTextNoteSetting) : base(model)
        {
            DisplayFullTextNoteSetting = displayFullTextNoteSetting;
        }

        public bool DisplayFullTextNoteSetting { get; }
    }
}
