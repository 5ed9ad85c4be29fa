// Stand-in for the Revit API (Autodesk.Revit.DB.EdgeArrayArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class EdgeArrayArray : List<EdgeArray>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(EdgeArray e) => Add(e);
        public EdgeArray get_Item(int i) => this[i];
    }
}
