using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    public partial class MeasurementSettingsFromDimensionConfig
    {
        /// <summary>The note the rule writes beside its dimensions: formula, text and note type.</summary>
        public TextNoteData TextNoteData { get; set; } = new TextNoteData();
    }
}
