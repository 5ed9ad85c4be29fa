/*
 * Both opening chains start on; each setter goes through Set, so writing the same value back
 * raises no PropertyChanged.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Which chains openings and holes get.</summary>
    public class OpeningDimensioningSettings : NotifyingSettings
    {
        private bool _createHorizontalOpeningDimensions = true;
        private bool _createVerticalOpeningDimensions = true;

        public bool CreateHorizontalOpeningDimensions { get => _createHorizontalOpeningDimensions; set => Set(ref _createHorizontalOpeningDimensions, value); }
        public bool CreateVerticalOpeningDimensions { get => _createVerticalOpeningDimensions; set => Set(ref _createVerticalOpeningDimensions, value); }
    }
}
