namespace TelvaVia.WorkshopDrawings.Image
{
    /// <summary>
    /// How rebar images are drawn: picture size in pixels, margin around the bar, line width,
    /// label font size, and whether segment lengths are written.
    /// </summary>
    public class RebarImageOptions
    {
        public int Width { get; set; } = 400;
        public int Height { get; set; } = 200;
        public int Margin { get; set; } = 30;
        public float LineWidth { get; set; } = 3f;
        public float FontSize { get; set; } = 10f;
        public bool ShowSegmentLengths { get; set; } = true;
    }
}
