// Stand-in for Brite.Controls (Brite.Controls.MessageBoxExButton).
namespace Brite.Controls
{
    public class MessageBoxExButton
    {
        public MessageBoxExButton(string tag, string text) { Tag = tag; Text = text; }
        public string Tag { get; }
        public string Text { get; }
    }
}
