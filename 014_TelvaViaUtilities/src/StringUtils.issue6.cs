using System;

namespace TelvaVia.Utilities
{
    public static partial class StringUtils
    {
        /// <summary>
        /// True when text begins with left (ordinal comparison); false when either is null.
        /// </summary>
        public static bool CompareByLeft(string text, string left)
        {
            return text != null && left != null && text.StartsWith(left, StringComparison.Ordinal);
        }
    }
}
