// Stand-in for the Revit API (Autodesk.Revit.DB shared parameter files): the file the application's
// SharedParametersFilename names, with its groups and definitions, kept in memory per file name.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType parameterType) { Name = name; ParameterType = parameterType; }
        public string Name { get; }
        public ParameterType ParameterType { get; }
    }

    public partial class ExternalDefinition : Definition
    {
        public ExternalDefinition(string name) : base(name) { }
        public System.Guid GUID { get; } = System.Guid.NewGuid();
    }

    public partial class Definitions : List<Definition>
    {
        public Definition get_Item(string name) => this.FirstOrDefault(d => d.Name == name);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            var d = new ExternalDefinition(options.Name) { ParameterType = options.ParameterType };
            Add(d);
            return d;
        }
    }

    public partial class DefinitionGroup
    {
        public DefinitionGroup(string name) { Name = name; }
        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public partial class DefinitionGroups : List<DefinitionGroup>
    {
        public DefinitionGroup get_Item(string name) => this.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name)
        {
            var g = new DefinitionGroup(name);
            Add(g);
            return g;
        }
    }

    public partial class DefinitionFile
    {
        internal static readonly Dictionary<string, DefinitionFile> Files = new Dictionary<string, DefinitionFile>();
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        /// <summary>The shared parameter file SharedParametersFilename names; null when none is named.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename))
                return null;
            if (!DefinitionFile.Files.TryGetValue(SharedParametersFilename, out var file))
                DefinitionFile.Files[SharedParametersFilename] = file = new DefinitionFile();
            return file;
        }
    }
}
