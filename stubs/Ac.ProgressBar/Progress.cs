// Stand-in for Ac.ProgressBar (the maker's progress window): keeps the window's state (shown, title,
// status, cancel button, cancelled by the user) and prints the status lines to the console.
using System;

namespace Ac.ProgressBar
{
    public static class Progress
    {
        public static bool IsShown { get; private set; }
        public static bool CancelButtonShown { get; private set; }
        public static string Title { get; private set; } = "";
        public static string CurrentStatus { get; private set; } = "";
        public static string Comment { get; private set; } = "";
        public static int Step { get; private set; }

        /// <summary>True after the user pressed the cancel button of the shown window (no user here: stays false).</summary>
        public static bool WasTerminatedByUser { get; private set; }

        public static void Show() => Show(Title, true);
        public static void Show(bool reset) { IsShown = true; if (reset) Reset(); }
        public static void Show(string title, bool reset)
        {
            Title = title ?? "";
            Show(reset);
            Console.WriteLine("[Progress] " + Title);
        }
        public static void Hide() => Hide(true);
        public static void Hide(bool reset) { IsShown = false; if (reset) { Reset(); CancelButtonShown = false; } }
        public static void ShowCancelButton() => CancelButtonShown = true;
        public static void HideCancelButton() => CancelButtonShown = false;
        public static void SetTitle(string title) => Title = title ?? "";
        public static void SetComment(string comment) => Comment = comment ?? "";
        public static void SetStatus(string status) { CurrentStatus = status ?? ""; Console.WriteLine("[Progress] " + CurrentStatus); }
        public static void ProgressNext() => Step++;

        private static void Reset() { WasTerminatedByUser = false; CurrentStatus = ""; Comment = ""; Step = 0; }
    }
}
