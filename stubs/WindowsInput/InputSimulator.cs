// Stand-in for the WindowsInput library (InputSimulator): simulated key presses. There is no window to send
// them to here; each press is recorded, in order, in KeyboardSimulator.Pressed.
using System.Collections.Generic;
using WindowsInput.Native;

namespace WindowsInput
{
    public interface IKeyboardSimulator
    {
        IKeyboardSimulator KeyPress(VirtualKeyCode keyCode);
    }

    public class KeyboardSimulator : IKeyboardSimulator
    {
        /// <summary>Stand-in: every key pressed so far.</summary>
        public static List<VirtualKeyCode> Pressed { get; } = new List<VirtualKeyCode>();
        public IKeyboardSimulator KeyPress(VirtualKeyCode keyCode) { lock (Pressed) Pressed.Add(keyCode); return this; }
    }

    public class InputSimulator
    {
        public IKeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }
}

namespace WindowsInput.Native
{
    public enum VirtualKeyCode { ESCAPE = 0x1B }
}
