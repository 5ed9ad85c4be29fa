using System.Globalization;
using System.Threading;

namespace Tallenex.Mui.Utils
{
    /// <summary>
    /// The thread's culture as the program found it, and an English decimal format for reading and
    /// writing numbers the same way on every machine.
    /// </summary>
    public static class Culture
    {
        private static CultureInfo _original;

        public static void ResetCurrentCultureToOriginal()
        {
            if (_original == null)
            {
                _original = Thread.CurrentThread.CurrentCulture;
            }
            Thread.CurrentThread.CurrentCulture = _original;
        }

        public static void SetEnglishDecimalNumberFormat()
        {
            if (_original == null)
            {
                _original = Thread.CurrentThread.CurrentCulture;
            }
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
