/*
 * Marks marking info as Beam or Dummy; Beam is the zero default.
 */
namespace TelvaVia.GeometryAnalyzer.Models
{
    public enum MarkingInfoType { Beam, Dummy };
}
