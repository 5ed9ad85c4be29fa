namespace TelvaVia.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// Corner points of a sheet, taken relative to a frame.
    /// </summary>
    public class BoundaryPointsByFrame
    {
    }
}
