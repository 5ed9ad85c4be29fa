/*
 * Extension check on the horizontal element type enum that is true only for the externally added
 * value.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    public static class AdditionalHorizontalElementTypeExtensions
    {
        public static bool IsExternal(this AdditionalHorizontalElementType enu)
        {
            // Any other value, including an undefined cast, gives false.
            return enu == AdditionalHorizontalElementType.AddedAsExternalElement;
        }
    }
}
