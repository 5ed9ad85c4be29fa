// Stand-in for the Revit API (Autodesk.Revit.ApplicationServices.Application): the library paths
// (name -> folder) of the Revit options; GetLibraryPaths hands out a copy, SetLibraryPaths replaces them.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private Dictionary<string, string> libraryPaths = new Dictionary<string, string>();
        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(libraryPaths);
        public void SetLibraryPaths(IDictionary<string, string> paths) { libraryPaths = new Dictionary<string, string>(paths); }

        public string VersionNumber { get; } = "2024";

        /// <summary>The shared parameter file SharedParametersFilename names; null when none is named.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename))
                return null;
            if (!DefinitionFile.Files.TryGetValue(SharedParametersFilename, out var file))
                DefinitionFile.Files[SharedParametersFilename] = file = new DefinitionFile();
            return file;
        }

        /// <summary>The path of the shared parameters file the application uses.</summary>
        public string SharedParametersFilename { get; set; } = "";

        public Document OpenDocumentFile(string modelPath)
        {
            var document = ModelReader.Load(modelPath, out _);
            document.Application = this;
            return document;
        }

        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();
    }
}
