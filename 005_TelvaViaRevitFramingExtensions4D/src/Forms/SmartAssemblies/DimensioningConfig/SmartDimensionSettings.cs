/*
 * Holds the single switch, UseSmartDimensionCofiguration, that each assembly dimensioning
 * configuration keeps under its SmartDimensionSettings property.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public class SmartDimensionSettings : NotifyingSettings, IUseSmartDimensionsSettings
    {
        private bool _useSmartDimensionCofiguration;

        public bool UseSmartDimensionCofiguration { get => _useSmartDimensionCofiguration; set => Set(ref _useSmartDimensionCofiguration, value); }
    }
}
