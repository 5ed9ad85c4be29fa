using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TelvaVia.Utilities
{
    /// <summary>Shows an unexpected exception to the user and writes it to the trace.</summary>
    public static class ExceptionHandler
    {
        public static void Show(Exception ex)
        {
            Trace.WriteLine(ex.ToString());
            MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
