namespace TelvaVia.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes
{
    /// <summary>
    /// One cut that a cut parser finds on a parsed element.
    /// </summary>
    public interface ICut
    {
    }
}
