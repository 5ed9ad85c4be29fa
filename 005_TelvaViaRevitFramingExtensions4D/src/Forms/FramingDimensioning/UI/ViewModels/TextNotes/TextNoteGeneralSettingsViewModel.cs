/*
 * Subclasses the text note general settings wrapper without adding any state or behaviour; its
 * only constructor passes the model and the display flag straight to the base.
 */
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers.TextNote;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes
{
    public class TextNoteGeneralSettingsViewModel : TextNoteGeneralSettingsWrapper
    {
        public TextNoteGeneralSettingsViewModel(TextNoteGeneralSettings model
                , bool displayFullTextNoteSetting)
            : base(model, displayFullTextNoteSetting)
        { }
    }
}
