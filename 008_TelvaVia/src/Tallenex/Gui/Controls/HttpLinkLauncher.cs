using System;
using System.Diagnostics;

namespace Tallenex.Gui.Controls
{
    /// <summary>Opens web links in the user's browser.</summary>
    static class HttpLinkLauncher
    {
        /// <summary>
        /// Opens the address in the user's browser; a browser that can't be started is traced, not thrown.
        /// </summary>
        public static void OpenLink(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to open " + url + ": " + ex.Message);
            }
        }
    }
}
