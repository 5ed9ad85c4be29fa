// Stand-in for the Revit API (Autodesk.Revit.DB): element types, families, family symbols and instances.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Family() { }
        public Family(Document document) : base(document) { }
        public Category FamilyCategory { get => Category; set => Category = value; }
        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));
    }
}

namespace Autodesk.Revit.DB.Structure
{
}
