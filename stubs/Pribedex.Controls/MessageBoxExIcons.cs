// Stand-in for Pribedex.Controls (Pribedex.Controls.MessageBoxExIcons).
namespace Pribedex.Controls
{
    public enum MessageBoxExIcons { None, Information, Question, Warning, Error }
}
