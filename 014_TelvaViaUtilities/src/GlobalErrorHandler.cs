using System.Collections.Generic;

namespace TelvaVia.Utilities
{
    /// <summary>
    /// Errors found while the add-in loaded (a missing library, a failed initialisation); while any
    /// is held the tools do not start. Nothing in this build finds one.
    /// </summary>
    public static class GlobalErrorHandler
    {
        private static readonly List<string> Errors = new List<string>();

        public static bool HaveGlobalErrors()
        {
            return Errors.Count > 0;
        }
    }
}
