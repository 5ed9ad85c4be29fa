// Stand-in for the Revit API (Autodesk.Revit.DB.BasicFileInfo): what a model file's header tells without
// opening it. The stand-in reads no .rvt header: a file's format is the first line of the file when it is
// "Format: <year>", else the running Revit's version.
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BasicFileInfo
    {
        /// <summary>Stand-in: the Revit version the running host reports.</summary>
        public static string CurrentVersion { get; } = new Autodesk.Revit.ApplicationServices.Application().VersionNumber;

        public string Format { get; private set; }

        public bool IsSavedInCurrentVersion => Format == CurrentVersion;

        public static BasicFileInfo Extract(string file)
        {
            string first = File.ReadLines(file).FirstOrDefault() ?? "";
            return new BasicFileInfo { Format = first.StartsWith("Format: ") ? first.Substring(8).Trim() : CurrentVersion };
        }
    }
}
