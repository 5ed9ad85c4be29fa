// Stand-in for the Revit API (Autodesk.Revit.DB shared parameter files): the file the application's
// SharedParametersFilename names, with its groups and definitions, kept in memory per file name.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        internal static readonly Dictionary<string, DefinitionFile> Files = new Dictionary<string, DefinitionFile>();
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }
}
