// Stand-in for the Revit API (Autodesk.Revit.DB.Definitions).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Definitions : List<Definition>
    {
        public Definition get_Item(string name) => this.FirstOrDefault(d => d.Name == name);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            var d = new ExternalDefinition(options.Name) { ParameterType = options.ParameterType };
            Add(d);
            return d;
        }
    }
}
