// Stand-in for the WindowsInput library (InputSimulator): simulated key presses. There is no window to send
// them to here; each press is recorded, in order, in KeyboardSimulator.Pressed.
using System.Collections.Generic;
using WindowsInput.Native;

namespace WindowsInput
{
    public class InputSimulator
    {
        public IKeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }
}

namespace WindowsInput.Native
{
}
