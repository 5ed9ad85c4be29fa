// Stand-in for the WindowsInput library (WindowsInput.IKeyboardSimulator).
using WindowsInput.Native;

namespace WindowsInput
{
    public interface IKeyboardSimulator
    {
        IKeyboardSimulator KeyPress(VirtualKeyCode keyCode);
    }
}
