// Stand-in for Brite.Controls (Brite.Controls.MessageBoxExIcons).
namespace Brite.Controls
{
    public enum MessageBoxExIcons { None, Information, Question, Warning, Error }
}
