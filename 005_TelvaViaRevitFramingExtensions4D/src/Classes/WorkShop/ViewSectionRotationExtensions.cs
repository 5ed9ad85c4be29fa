/*
 * True for Clockwise, CounterClockwise and UpsideDown; only None means the section view is not
 * turned.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class ViewSectionRotationExtensions
    {
        public static bool IsSomeKindOfRotation(this ViewSectionRotation rotation)
        {
            return rotation != ViewSectionRotation.None;
        }
    }
}
