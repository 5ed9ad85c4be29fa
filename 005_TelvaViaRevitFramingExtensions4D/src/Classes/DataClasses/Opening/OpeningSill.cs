/*
 * Holds the sill layout; a new one starts at S0Y0X.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    public class OpeningSill
    {
        public OpeningSillType SillType { get; set; }
    }
}
