using Tallenex.Mui.Inner;

namespace Tallenex.Mui
{
    /// <summary>
    /// The product's user texts: looks a name up in every Mui resource embedded in this assembly, in
    /// the language set here.
    /// </summary>
    public static class Localization
    {
        private static string m_language = "en";
        private static bool m_debugMode;

        /// <summary>Culture name of the texts ("en", "de", ...); empty means English.</summary>
        public static string Language
        {
            get
            {
                return m_language;
            }

            set
            {
                m_language = string.IsNullOrEmpty(value) ? "en" : value.Trim();
                Mui.ResetManagers();
            }
        }

        /// <summary>Logs names that have no text, or no translation, beside the application.</summary>
        public static bool DebugMode
        {
            get
            {
                return m_debugMode;
            }

            set
            {
                m_debugMode = value;
                Mui.ResetManagers();
            }
        }

        /// <summary>Text of the name; the name itself when no resource has it.</summary>
        public static string GetString(string name)
        {
            return GetString(name, name);
        }

        /// <summary>Text of the name; defaultText when no resource has it.</summary>
        public static string GetString(string name, string defaultText)
        {
            foreach (string baseName in Mui.ResourceBaseNames)
            {
                MuiManager manager = Mui.GetManager(baseName);
                string text = manager == null ? null : manager.GetMuiString(name);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }

            return defaultText;
        }
    }
}
