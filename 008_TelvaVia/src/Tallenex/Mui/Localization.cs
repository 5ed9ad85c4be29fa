using System.Globalization;
using System.Resources;

namespace Tallenex.Mui
{
    /// <summary>
    /// The tools' texts by key in the set language, from the Mui resources; a key without a text
    /// gives the default passed, or the key itself.
    /// </summary>
    public static class Localization
    {
        private static readonly ResourceManager Resources = new ResourceManager("Ac.Mui.MuiResource", typeof(Localization).Assembly);

        public static string Language { get; set; } = "en";

        public static bool DebugMode { get; set; }

        public static string GetString(string name)
        {
            return GetString(name, name);
        }

        public static string GetString(string name, string defaultValue)
        {
            string text = null;
            try
            {
                text = Resources.GetString(name, CultureInfo.CreateSpecificCulture(Language));
            }
            catch (MissingManifestResourceException)
            {
            }
            catch (CultureNotFoundException)
            {
            }
            return string.IsNullOrWhiteSpace(text) ? defaultValue : text.Replace(@"\n", "\r\n");
        }
    }
}
