// Stand-in for HelixToolkit.Wpf (BoxVisual3D, a 3D box for WPF viewports): only its construction is called.
namespace HelixToolkit.Wpf
{
    public class BoxVisual3D
    {
    }
}
