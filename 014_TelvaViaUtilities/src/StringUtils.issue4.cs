using System.Linq;

namespace TelvaVia.Utilities
{
    public static partial class StringUtils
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
    }
}
