namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Picture files drawn per language end in "_" plus the language code; their names are given
    /// with "_X" in its place.
    /// </summary>
    public static class LocalizedFileNameProvider
    {
        public static string GetLocalizedFileName(string fileName)
        {
            int dot = fileName.LastIndexOf('.');
            string stem = dot < 0 ? fileName : fileName.Substring(0, dot);
            if (!stem.EndsWith("_X"))
                return fileName;
            string language = Tallenex.Mui.Localization.Language.Split('-')[0].ToUpperInvariant();
            return stem.Substring(0, stem.Length - 1) + language + (dot < 0 ? "" : fileName.Substring(dot));
        }
    }
}
