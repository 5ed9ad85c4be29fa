// Stand-in for the Revit API (Autodesk.Revit.DB.ElementArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementArray : List<Element>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Element e) => Add(e);
        public Element get_Item(int i) => this[i];
    }
}
