using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TelvaVia.Utilities
{
    public static class FileNameUtils
    {
        /// <summary>A name that can be used as a file name: not blank and without characters files may not have.</summary>
        public static bool IsFileNameValid(string name, bool showMessage)
        {
            bool valid = !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
            if (!valid && showMessage)
            {
                ShowInvalidFilesMassage(new List<string> { name });
            }
            return valid;
        }

        public static void ShowInvalidFilesMassage(List<string> names)
        {
            MessageBox.Show("These names cannot be used as file names:\n" + string.Join("\n", names), "Save As", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
