// Stand-in for the maker's Ac.ProgressBar library: the modeless progress window, kept as state only
// (caption, status, comment, step, cancel button). Cancel() stands for the user pressing its cancel button.
namespace Ac.ProgressBar
{
    public static class Progress
    {
        public static bool IsShown { get; private set; }
        public static bool WasTerminatedByUser { get; private set; }
        public static bool IsCancelButtonShown { get; private set; }
        public static string Title { get; private set; }
        public static string Status { get; private set; }
        public static string Comment { get; private set; }
        public static int Step { get; private set; }

        /// <summary>Opens the window with a caption; reset starts a new run (status, step and cancel cleared).</summary>
        public static void Show(string title, bool reset)
        {
            if (reset)
                Reset();
            Title = title;
            IsShown = true;
        }

        /// <summary>Shows the window again after a Hide; reset starts a new run.</summary>
        public static void Show(bool reset = false)
        {
            if (reset)
                Reset();
            IsShown = true;
        }

        /// <summary>close ends the run and clears its state; otherwise the window is only hidden and keeps it.</summary>
        public static void Hide(bool close = false)
        {
            IsShown = false;
            if (close)
                Reset();
        }

        public static void ShowCancelButton() { IsCancelButtonShown = true; }
        public static void HideCancelButton() { IsCancelButtonShown = false; }
        public static void SetTitle(string title) { Title = title; }
        public static void SetStatus(string status) { Status = status; }
        public static void SetComment(string comment) { Comment = comment; }
        public static void ProgressNext() { Step++; }

        public static void Cancel()
        {
            if (IsShown && IsCancelButtonShown)
                WasTerminatedByUser = true;
        }

        private static void Reset()
        {
            Title = Status = Comment = null;
            Step = 0;
            IsCancelButtonShown = false;
            WasTerminatedByUser = false;
        }
    }
}
