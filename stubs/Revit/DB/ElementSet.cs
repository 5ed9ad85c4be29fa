// Stand-in for the Revit API (Autodesk.Revit.DB.ElementSet).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// This set is always empty in the stub, because it has no way to add elements, unlike Revit's
    /// ElementSet, which has Insert.
    /// </summary>
    public class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> items = new List<Element>();
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
