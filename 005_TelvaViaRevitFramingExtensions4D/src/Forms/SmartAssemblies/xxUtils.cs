using System.IO;
using Microsoft.Win32;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public static class xxUtils
    {
        /// <summary>
        /// Asks for a file, starting in the folder of the current one; null when the user cancels.
        /// </summary>
        public static string BrowseForFile(string currentPath)
        {
            var dialog = new OpenFileDialog { CheckFileExists = true };
            if (!string.IsNullOrWhiteSpace(currentPath))
            {
                dialog.InitialDirectory = Path.GetDirectoryName(currentPath);
                dialog.FileName = Path.GetFileName(currentPath);
            }
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
