namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class SmartAssembliesSettingsVM
    {
        private bool _joinSideCutsTogether;

        /// <summary>Cuts on the left and right sides are dimensioned in one chain.</summary>
        public bool JoinSideCutsTogether { get => _joinSideCutsTogether; set => Set(ref _joinSideCutsTogether, value); }

        public OpeningDimensioningSettings OpeningSettings { get; set; } = new OpeningDimensioningSettings();
    }

    /// <summary>Which chains openings and holes get.</summary>
    public class OpeningDimensioningSettings : NotifyingSettings
    {
        private bool _createHorizontalOpeningDimensions = true;
        private bool _createVerticalOpeningDimensions = true;

        public bool CreateHorizontalOpeningDimensions { get => _createHorizontalOpeningDimensions; set => Set(ref _createHorizontalOpeningDimensions, value); }
        public bool CreateVerticalOpeningDimensions { get => _createVerticalOpeningDimensions; set => Set(ref _createVerticalOpeningDimensions, value); }
    }
}
