// Stand-in for the Revit API (Autodesk.Revit.DB.EdgeArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class EdgeArray : List<Edge>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Edge e) => Add(e);
    }
}
