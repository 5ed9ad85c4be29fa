/*
 * Ties a view's settings to one dimensioning configuration by its identifier.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public class DimensioningTemplate
    {
        public DimensioningGUID DimensioningGUID { get; set; }
    }
}
