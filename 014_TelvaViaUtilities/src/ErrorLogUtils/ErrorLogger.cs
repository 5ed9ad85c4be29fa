using System;
using System.Diagnostics;

namespace TelvaVia.Utilities.ErrorLogUtils
{
    /// <summary>Writes an exception that was caught and dealt with to the trace.</summary>
    public static class ErrorLogger
    {
        public static void LogError(Exception e)
        {
            Trace.WriteLine(e.ToString());
        }
    }
}
