namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Where the total height dimension of an assembly view stands.</summary>
    public enum TotalDimensionPositioningRule
    {
        OnLeftSide,
        OnRightSide,
        PositionAboveAssembly
    }
}
