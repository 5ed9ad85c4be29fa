using System;
using System.Diagnostics;

namespace Tallenex.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        /// <summary>Opens the address in the default browser; false when it can't be opened.</summary>
        public static bool OpenLink(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not open " + url + ": " + ex.Message);
                return false;
            }
        }
    }
}
