namespace TelvaVia.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// Outline of a sheet, built from vectors.
    /// </summary>
    public class ProfileByVectors
    {
    }
}
