// Stand-in for the WindowsInput library (WindowsInput.KeyboardSimulator).
using System.Collections.Generic;
using WindowsInput.Native;

namespace WindowsInput
{
    public class KeyboardSimulator : IKeyboardSimulator
    {
        /// <summary>Stand-in: every key pressed so far.</summary>
        public static List<VirtualKeyCode> Pressed { get; } = new List<VirtualKeyCode>();
        public IKeyboardSimulator KeyPress(VirtualKeyCode keyCode) { lock (Pressed) Pressed.Add(keyCode); return this; }
    }
}
