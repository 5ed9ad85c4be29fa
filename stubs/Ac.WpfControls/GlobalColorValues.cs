// Stand-in for Ac.WpfControls (Ac.WpfControls.Common.GlobalColorValues).
namespace Ac.WpfControls.Common
{
    public static class GlobalColorValues
    {
        public static System.Drawing.Color Red = System.Drawing.Color.FromArgb(255, 128, 128);
    }
}
