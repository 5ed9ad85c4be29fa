using System;
using System.Diagnostics;

namespace Tallenex.Gui.Controls
{
    /// <summary>Opens web links in the user's browser.</summary>
    static class HttpLinkLauncher
    {
        /// <summary>
        /// Opens an http or https address; anything else is not started. Returns whether the
        /// browser was started.
        /// </summary>
        public static bool OpenLink(string url)
        {
            Uri uri;
            if (!Uri.TryCreate((url ?? "").Trim(), UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            {
                return false;
            }

            try
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to open " + uri.AbsoluteUri + ": " + ex.Message);
                return false;
            }
        }
    }
}
