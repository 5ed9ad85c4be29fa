using System;

namespace Tallenex.Mui
{
    /// <summary>Status of the running operation, as a progress display shows it.</summary>
    static class MuiProgress
    {
        /// <summary>Raised with the new status text.</summary>
        public static event Action<string> StatusChanged;

        /// <summary>The last status set; null before any.</summary>
        public static string CurrentStatus { get; private set; }

        /// <summary>Sets the status text and passes it on to the display and the trace.</summary>
        public static void Status(string text)
        {
            CurrentStatus = text;
            System.Diagnostics.Trace.WriteLine(text, "Progress");
            StatusChanged?.Invoke(text);
        }
    }
}
