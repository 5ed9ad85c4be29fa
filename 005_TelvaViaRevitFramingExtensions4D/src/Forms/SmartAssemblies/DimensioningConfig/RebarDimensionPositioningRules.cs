/*
 * Declared without values, so TopLeftRule is 0; a new RebarPossitioningSettings starts with it.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Where rebar dimension lines go.</summary>
    public enum RebarDimensionPositioningRules
    {
        TopLeftRule,
        BottomRight,
        NoRules,
        Tps,
        Bops,
        Bdps
    }
}
