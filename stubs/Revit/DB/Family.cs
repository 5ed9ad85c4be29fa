// Stand-in for the Revit API (Autodesk.Revit.DB): element types, families, family symbols and instances.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        public Family() { }
        public Category FamilyCategory { get => Category; set => Category = value; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
}
