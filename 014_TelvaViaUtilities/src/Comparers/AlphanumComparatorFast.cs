/*
 * Orders texts in natural order by splitting both into alternating runs of digits and non-digits
 * and comparing them run by run; the first unequal pair decides the result.
 */
using System;
using System.Collections.Generic;

namespace TelvaVia.Utilities.Comparers
{
    /// <summary>
    /// Compares texts so that runs of digits compare as numbers: "B2" comes before "B10".
    /// </summary>
    public class AlphanumComparatorFast<T> : IComparer<T>
    {
        private readonly bool _ignoreCase;

        public AlphanumComparatorFast(bool ignoreCase)
        {
            _ignoreCase = ignoreCase;
        }

        public int Compare(T x, T y)
        {
            // Null items and items whose ToString gives null compare as empty text.
            string a = x?.ToString() ?? "";
            string b = y?.ToString() ?? "";
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                // A digit run facing a non-digit run falls to the plain text comparison below.
                bool digitA = char.IsDigit(a[i]), digitB = char.IsDigit(b[j]);
                int startA = i, startB = j;
                while (i < a.Length && char.IsDigit(a[i]) == digitA) i++;
                while (j < b.Length && char.IsDigit(b[j]) == digitB) j++;
                string chunkA = a.Substring(startA, i - startA), chunkB = b.Substring(startB, j - startB);
                int result;
                if (digitA && digitB)
                {
                    // Leading zeros are dropped and the longer digit run counts as the larger
                    // number, so "9" sorts before "10", "007" equals "7", and long runs never
                    // overflow.
                    string na = chunkA.TrimStart('0'), nb = chunkB.TrimStart('0');
                    result = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                }
                else
                {
                    result = string.Compare(chunkA, chunkB, _ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                }
                if (result != 0)
                {
                    return result;
                }
            }
            // When every matched run is equal, the text with characters left sorts after: "B1"
            // comes before "B1a".
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
