namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>How the notes of the smart dimensions are placed.</summary>
    public class TextNotePositionSetings : NotifyingSettings
    {
        private TextNotePlacementMode _textNotePlacementMode;

        public TextNotePlacementMode TextNotePlacementMode { get => _textNotePlacementMode; set => Set(ref _textNotePlacementMode, value); }
    }
}
