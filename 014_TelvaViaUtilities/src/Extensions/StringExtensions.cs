namespace TelvaVia.Utilities.Extensions
{
    public static class StringExtensions
    {
        /// <summary>The text with its first letter in upper case ("metric" gives "Metric").</summary>
        public static string FirstLetterToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpperInvariant(text[0]) + text.Substring(1);
        }
    }
}
