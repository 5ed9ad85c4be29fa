using WindowsInput;
using WindowsInput.Native;

namespace TelvaVia.Utilities.WindowsUtilities
{
    public static class WindowsMessaging
    {
        /// <summary>
        /// Presses Esc twice, which ends the Revit tool that is running.
        /// </summary>
        public static void SendDubleEscPress()
        {
            var simulator = new InputSimulator();
            simulator.Keyboard.KeyPress(VirtualKeyCode.ESCAPE);
            simulator.Keyboard.KeyPress(VirtualKeyCode.ESCAPE);
        }
    }
}
