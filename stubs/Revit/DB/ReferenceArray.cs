// Stand-in for the Revit API (Autodesk.Revit.DB.ReferenceArray): an ordered list of references.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ReferenceArray : List<Reference>
    {
        public ReferenceArray() { }
        public ReferenceArray(IEnumerable<Reference> items) : base(items) { }
        public int Size => Count;
        public void Append(Reference reference) => Add(reference);
        public Reference get_Item(int index) => this[index];
    }
}
