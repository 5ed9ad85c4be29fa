// Stand-in for the Revit API (Autodesk.Revit.ApplicationServices.Application): the library paths
// (name -> folder) of the Revit options; GetLibraryPaths hands out a copy, SetLibraryPaths replaces them.
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private Dictionary<string, string> libraryPaths = new Dictionary<string, string>();
        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(libraryPaths);
        public void SetLibraryPaths(IDictionary<string, string> paths) { libraryPaths = new Dictionary<string, string>(paths); }
    }
}
