/*
 * Holds no members; OpeningUpdater keeps one shared instance in a static property.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings
{
    public class OpeningOverlayManager
    {
    }
}
