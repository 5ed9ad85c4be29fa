using System.IO;
using Autodesk.Revit.DB;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.Extentions.Utilities
{
    /// <summary>
    /// Where a tool's library (families, shared parameter files, templates) is found: the installed
    /// location, or the one set in the app domain, with a Metric or Imperial subfolder.
    /// </summary>
    public static class LibraryUtilities
    {
        public static string GetInstalledLibraryLocation(string installedLocation)
        {
            if (!string.IsNullOrWhiteSpace(installedLocation))
            {
                return installedLocation;
            }
            return ConfigAppDomain.GetComponentLibaryPathDomain();
        }

        public static string GetLibraryLocation(DisplayUnit unitSystem, string libraryLocation, bool overwriteFtLib)
        {
            if (!overwriteFtLib || string.IsNullOrEmpty(libraryLocation))
            {
                return libraryLocation;
            }
            return Path.Combine(libraryLocation, unitSystem == DisplayUnit.METRIC ? "Metric" : "Imperial");
        }
    }
}
