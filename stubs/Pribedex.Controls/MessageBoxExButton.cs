// Stand-in for Pribedex.Controls (Pribedex.Controls.MessageBoxExButton).
namespace Pribedex.Controls
{
    public class MessageBoxExButton
    {
        public MessageBoxExButton(string key, string text) { Key = key; Text = text; }
        public string Key { get; }
        public string Text { get; }
    }
}
