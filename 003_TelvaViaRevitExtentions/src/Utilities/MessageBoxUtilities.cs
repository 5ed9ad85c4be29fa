/*
 * Shows Windows Forms message boxes whose caption is read from localization under
 * "globalCaptionMessage"; every path goes through ShowMessage1.
 */
using System.Windows.Forms;
using Tallenex.Mui;

namespace TelvaVia.Revit.Extentions.Utilities
{
    /// <summary>
    /// Message boxes of the tools: by a localization key, or with a text given.
    /// </summary>
    public static class MessageBoxUtilities
    {
        public static DialogResult ShowMessage(string messageKey, MessageBoxIcon icon)
        {
            // A message chosen by its key shows with an OK button only.
            return ShowMessage1(Localization.GetString(messageKey), icon, true, false);
        }

        public static DialogResult ShowMessage1(string text, MessageBoxIcon icon, bool topMost, bool okCancel)
        {
            string caption = Localization.GetString("globalCaptionMessage", "Message");
            // okCancel picks the buttons: OK and Cancel when set, otherwise OK alone.
            return MessageBox.Show(text, caption, okCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, icon);
        }

        public static DialogResult ShowMessage1OkCancel(string text, MessageBoxIcon icon, bool topMost)
        {
            return ShowMessage1(text, icon, topMost, true);
        }
    }
}
