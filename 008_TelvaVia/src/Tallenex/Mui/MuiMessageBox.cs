using System.Windows.Forms;

namespace Tallenex.Mui
{
    /// <summary>Message boxes whose text and caption come from the Mui resources.</summary>
    static class MuiMessageBox
    {
        /// <summary>
        /// Shows the error text of the named resource with args in its placeholders. A null caption
        /// is the Mui library's error caption; showErrorCode adds the resource name as error code.
        /// </summary>
        public static DialogResult ShowErrorFormatted(string name, string[] args, string defaultText, string caption, string resourceName, bool showErrorCode)
        {
            string text = Mui.GetMuiTextFormatted(name, args, defaultText, resourceName);
            if (showErrorCode)
            {
                text += "\r\n\r\n" + Mui.GetMuiTextFormatted("MuiMessageBox_Error_ErrorCode", new[] { name }, "Error code: {0}");
            }

            if (caption == null)
            {
                caption = Mui.GetMuiText("MuiMessageBox_Error_Caption", "Error");
            }

            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
