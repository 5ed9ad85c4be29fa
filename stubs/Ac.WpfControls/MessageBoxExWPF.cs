// Stand-in for Ac.WpfControls (the maker's WPF message boxes and colours): a closable message box that
// prints its title and answers from a queue of answers, or with its default button ("ok") when the queue
// is empty.
using System;
using System.Collections.Generic;

namespace Ac.WpfControls
{
    public static class MessageBoxExWPF
    {
        /// <summary>Stand-in: the user's answers (button tags), taken in order.</summary>
        public static Queue<string> Answers { get; } = new Queue<string>();

        /// <summary>Shows a message box with a content template chosen by the data's tag; returns the tag of the pressed button.</summary>
        public static string ShowClosable(MessageBoxExInfo info, object data)
        {
            Console.WriteLine("[MessageBox] " + info.Title);
            return Answers.Count > 0 ? Answers.Dequeue() : "ok";
        }
    }
}

namespace Ac.WpfControls.Common
{
}
