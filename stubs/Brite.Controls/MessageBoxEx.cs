// Stand-in for Brite.Controls (a WPF controls library): a message box with buttons of the caller's
// choosing. It prints its text and answers from a queue of answers (button tags), or with its first
// button, the default, when the queue is empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brite.Controls
{
    public static class MessageBoxEx
    {
        /// <summary>Stand-in: the user's answers, taken in order.</summary>
        public static Queue<string> Answers { get; } = new Queue<string>();

        /// <summary>Returns the tag of the pressed button; "" when the box is closed.</summary>
        public static string Show(System.Windows.Forms.IWin32Window owner, string text, string caption, List<MessageBoxExButton> buttons, MessageBoxExIcons icon, object windowIcon)
        {
            Console.WriteLine("[MessageBoxEx] " + caption + ": " + text);
            return Answers.Count > 0 ? Answers.Dequeue() : buttons.FirstOrDefault()?.Tag ?? "";
        }
    }
}
