// Stand-in for the Revit API (Autodesk.Revit.DB.DefinitionGroups).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionGroups : List<DefinitionGroup>
    {
        public DefinitionGroup get_Item(string name) => this.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name)
        {
            var g = new DefinitionGroup(name);
            Add(g);
            return g;
        }
    }
}
