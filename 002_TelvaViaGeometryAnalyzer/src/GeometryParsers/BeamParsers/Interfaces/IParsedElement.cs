namespace TelvaVia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// An element whose geometry has been parsed; the cut parsers and IParsedSheat build on it.
    /// </summary>
    public interface IParsedElement
    {
    }
}
