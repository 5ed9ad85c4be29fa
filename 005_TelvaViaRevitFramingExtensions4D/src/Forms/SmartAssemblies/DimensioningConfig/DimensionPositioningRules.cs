namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Where dimension lines go; the first member (value 0) is the default rule.</summary>
    public enum DimensionPositioningRules
    {
        ToLesserDomen,
        NoRule,
        Default,
        Star,
        CutOpeningHole
    }
}
