using Autodesk.Revit.DB;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.StartUp
{
    public static class FramingStartupUtils
    {
        /// <summary>The library's unit folder (Metric or Imperial) follows the document's display units.</summary>
        public static void InitalizeLibraryTypeByMetricImperial(Document document)
        {
            ConfigAppDomain.SetComponentLibraryUnitType(document.DisplayUnitSystem == DisplayUnit.METRIC ? "Metric" : "Imperial");
        }
    }
}
