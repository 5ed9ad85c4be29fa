/*
 * Two choices; an unset setting means DeleteFrameEnd, the zero value.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public enum OpeningFrameEndIntersectsResolveType
    {
        DeleteFrameEnd,
        DeleteOpeningElements
    }
}
