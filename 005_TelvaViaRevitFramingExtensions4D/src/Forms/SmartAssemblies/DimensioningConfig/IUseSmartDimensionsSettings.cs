namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Settings that may hand their dimensioning to the smart dimensions configuration.</summary>
    public interface IUseSmartDimensionsSettings
    {
        bool UseSmartDimensionCofiguration { get; set; }
    }
}
