// Stand-in for HelixToolkit.Wpf (BoxVisual3D, a 3D box for WPF viewports): only its construction is called.
namespace HelixToolkit.Wpf
{
    public class BoxVisual3D
    {
        public double Length { get; set; } = 1;
        public double Width { get; set; } = 1;
        public double Height { get; set; } = 1;
    }
}
