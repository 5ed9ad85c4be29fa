namespace TelvaVia.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes
{
    /// <summary>
    /// What is known of a cut before it is parsed; handed to the cut parsers and their predicates.
    /// </summary>
    public class CutInfo
    {
    }
}
