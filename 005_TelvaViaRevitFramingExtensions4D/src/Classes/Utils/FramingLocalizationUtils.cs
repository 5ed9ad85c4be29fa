namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// User texts of the framing tools.
    /// </summary>
    public static class FramingLocalizationUtils
    {
        /// <summary>Text of the name; defaultText (or the name itself) when no resource has it.</summary>
        public static string GetString(string name, string defaultText = null)
        {
            return Tallenex.Mui.Localization.GetString(name, defaultText ?? name);
        }
    }
}
