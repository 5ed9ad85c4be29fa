/*
 * The sides of an element that dimensioning can be switched on for.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public enum ElementSide
    {
        Front,
        Side,
        Back,
        Top,
        Bottom
    }
}
