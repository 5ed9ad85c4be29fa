using System.Windows.Forms;

namespace TelvaVia.Revit.Extentions.Utilities
{
    public static partial class MessageBoxUtilities
    {
        /// <summary>
        /// Shows a message box with the text and icon (OK only).
        /// </summary>
        public static DialogResult ShowMessage1(string text, MessageBoxIcon icon, bool topMost, bool showCancel)
        {
            return MessageBox.Show(text, "", showCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, icon);
        }
    }
}
