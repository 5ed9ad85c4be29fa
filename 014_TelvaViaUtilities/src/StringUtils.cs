using System.Linq;
using System;

namespace TelvaVia.Utilities
{
    public static class StringUtils
    {
        private static readonly char[] InvalidFileNameChars = "<>:\"|?*".ToCharArray();

        /// <summary>
        /// Replaces the characters a Windows file name may not hold (and control characters) with
        /// '_' and trims the ends. Backslashes are kept, so a name may carry relative subfolders.
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            return new string(fileName.Trim()
                .Select(c => c < ' ' || InvalidFileNameChars.Contains(c) ? '_' : c)
                .ToArray());
        }

        /// <summary>
        /// True when text begins with left (ordinal comparison); false when either is null.
        /// </summary>
        public static bool CompareByLeft(string text, string left)
        {
            return text != null && left != null && text.StartsWith(left, StringComparison.Ordinal);
        }
    }
}
