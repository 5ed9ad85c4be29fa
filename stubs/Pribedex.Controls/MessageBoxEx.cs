// Stand-in for Pribedex.Controls (a WinForms controls library): a message box with buttons of the
// caller's choosing. It prints its text and answers from a queue of answers (button keys), or with its
// first button, the default, when the queue is empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pribedex.Controls
{
    public static class MessageBoxEx
    {
        /// <summary>Stand-in: the user's answers, taken in order; "" stands for a dismissed box.</summary>
        public static Queue<string> Answers { get; } = new Queue<string>();

        /// <summary>Returns the key of the pressed button.</summary>
        public static string Show(string text, string caption, List<MessageBoxExButton> buttons, MessageBoxExIcons icon)
        {
            Console.WriteLine("[MessageBoxEx] " + caption + ": " + text);
            return Answers.Count > 0 ? Answers.Dequeue() : buttons.FirstOrDefault()?.Key ?? "";
        }
    }
}
