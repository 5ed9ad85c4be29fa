// Stand-in for the WindowsInput library (WindowsInput.Native.VirtualKeyCode).
namespace WindowsInput.Native
{
    public enum VirtualKeyCode { ESCAPE = 0x1B }
}
