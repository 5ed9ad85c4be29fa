namespace Tallenex.Mui
{
    /// <summary>Status of the running operation.</summary>
    static class MuiProgress
    {
        /// <summary>Writes the status text to the trace.</summary>
        public static void Status(string text)
        {
            System.Diagnostics.Trace.WriteLine(text, "Progress");
        }
    }
}
