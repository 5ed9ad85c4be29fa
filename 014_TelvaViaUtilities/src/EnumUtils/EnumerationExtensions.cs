using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Utilities.EnumUtils
{
    /// <summary>
    /// Tests on flags enums.
    /// </summary>
    public static class EnumerationExtensions
    {
        /// <summary>
        /// value holds every flag of flag (a zero flag only when value is zero too).
        /// </summary>
        public static bool Has<T>(this T value, T flag) where T : struct, Enum
        {
            long v = Convert.ToInt64(value), f = Convert.ToInt64(flag);
            return f == 0 ? v == 0 : (v & f) == f;
        }

        /// <summary>
        /// value is exactly flag.
        /// </summary>
        public static bool Is<T>(this T value, T flag) where T : struct, Enum
        {
            return Convert.ToInt64(value) == Convert.ToInt64(flag);
        }

        /// <summary>
        /// The two share at least one flag.
        /// </summary>
        public static bool HasCommonFlags<T>(this T value, T other) where T : struct, Enum
        {
            return (Convert.ToInt64(value) & Convert.ToInt64(other)) != 0;
        }

        /// <summary>
        /// The single-bit flags value holds.
        /// </summary>
        public static IEnumerable<T> GetIndividualFlags<T>(this T value) where T : struct, Enum
        {
            long v = Convert.ToInt64(value);
            return Enum.GetValues(typeof(T)).Cast<T>()
                .Where(x => { long f = Convert.ToInt64(x); return f != 0 && (f & (f - 1)) == 0 && (v & f) == f; })
                .Distinct();
        }
    }
}
