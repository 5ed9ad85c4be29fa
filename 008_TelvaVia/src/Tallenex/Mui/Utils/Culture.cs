using System.Globalization;
using System.Threading;

namespace Tallenex.Mui.Utils
{
    /// <summary>The culture of the calling thread: its original one and an English number format.</summary>
    static class Culture
    {
        /// <summary>Cultures of the thread that first used this class, taken before any change.</summary>
        private static readonly CultureInfo m_originalCulture = Thread.CurrentThread.CurrentCulture;
        private static readonly CultureInfo m_originalUICulture = Thread.CurrentThread.CurrentUICulture;

        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = m_originalCulture;
            Thread.CurrentThread.CurrentUICulture = m_originalUICulture;
        }

        /// <summary>
        /// Keeps the current culture but reads and writes numbers with a decimal point and comma
        /// grouping.
        /// </summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            CultureInfo culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            culture.NumberFormat.CurrencyDecimalSeparator = ".";
            culture.NumberFormat.CurrencyGroupSeparator = ",";
            culture.NumberFormat.PercentDecimalSeparator = ".";
            culture.NumberFormat.PercentGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
