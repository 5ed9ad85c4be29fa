/*
 * Lists how two curves relate: None, AreEqual or Common. None is the zero default.
 */
namespace TelvaVia.GeometryAnalyzer.Models
{
    public enum CurvesConnectionType
    {
        None,
        AreEqual,
        Common,
    }
}
