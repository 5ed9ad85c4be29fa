namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// Base of the parsers that read an element's bounding planes and cuts.
    /// </summary>
    public abstract class CutParserBase
    {
    }
}
