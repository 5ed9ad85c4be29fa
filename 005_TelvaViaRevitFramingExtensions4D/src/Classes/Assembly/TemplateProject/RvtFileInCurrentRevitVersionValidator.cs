using System.IO;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject
{
    public static class RvtFileInCurrentRevitVersionValidator
    {
        /// <summary>A Revit project or template file that is saved in the running Revit's version.</summary>
        public static bool Validate(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
            {
                return false;
            }
            string extension = Path.GetExtension(path).ToLowerInvariant();
            return (extension == ".rvt" || extension == ".rte") && BasicFileInfo.Extract(path).IsSavedInCurrentVersion;
        }
    }
}
