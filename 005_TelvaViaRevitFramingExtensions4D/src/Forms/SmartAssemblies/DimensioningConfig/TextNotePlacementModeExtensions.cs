/*
 * Tells whether a note placement mode is DefaultSmartAssemblies; any other value, such as
 * OutsideOfElement, gives false.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public static class TextNotePlacementModeExtensions
    {
        public static bool IsDefaultSmartAssemblies(this TextNotePlacementMode mode)
        {
            return mode == TextNotePlacementMode.DefaultSmartAssemblies;
        }
    }
}
