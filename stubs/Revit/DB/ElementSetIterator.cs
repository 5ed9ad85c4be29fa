// Stand-in for the Revit API (Autodesk.Revit.DB.ElementSetIterator).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSetIterator
    {
        private readonly IEnumerator<Element> e;
        public ElementSetIterator(IEnumerable<Element> items) { e = items.GetEnumerator(); }
    }
}
