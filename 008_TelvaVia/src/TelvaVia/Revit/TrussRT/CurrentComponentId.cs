/*
 * Holds the id CurrentComponent uses to build the Truss RT Component.
 */
namespace TelvaVia.Revit.TrussRT
{
    public static class CurrentComponentId
    {
        public static string Id = "TelvaVia.TrussRT";
    }
}
