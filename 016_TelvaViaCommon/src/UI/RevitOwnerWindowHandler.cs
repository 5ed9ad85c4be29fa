using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace TelvaVia.Common.UI
{
    /// <summary>
    /// Revit's main window as the owner of the tools' dialogs, so they stay in front of it.
    /// </summary>
    public class RevitOwnerWindowHandler : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle
        {
            get { return Process.GetCurrentProcess().MainWindowHandle; }
        }

        public static void SetOwner(Window window)
        {
            new WindowInteropHelper(window).Owner = Process.GetCurrentProcess().MainWindowHandle;
        }
    }
}
