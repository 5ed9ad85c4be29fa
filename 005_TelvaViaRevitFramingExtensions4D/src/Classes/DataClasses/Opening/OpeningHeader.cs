/*
 * Holds the header layout; a new one starts at L0Y0X0Y1Z.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public class OpeningHeader
    {
        public OpeningHeaderType HeaderType { get; set; }
    }
}
