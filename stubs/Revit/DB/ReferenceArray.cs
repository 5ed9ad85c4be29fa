// Stand-in for the Revit API (Autodesk.Revit.DB.ReferenceArray): an ordered list of references.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class ReferenceArray : List<Reference>
    {
        public ReferenceArray() { }
        public ReferenceArray(IEnumerable<Reference> items) : base(items) { }
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public void Append(Reference reference) => Add(reference);
        public void Insert(Reference reference, int index) => Insert(index, reference);
        public Reference get_Item(int index) => this[index];
    }
}
