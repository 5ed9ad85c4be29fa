// Stand-in for the Revit API (Autodesk.Revit.DB.FaceArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FaceArray : List<Face>
    {
        public int Size => Count;
        public void Append(Face f) => Add(f);
        public Face get_Item(int i) => this[i];

        public FaceArrayIterator ForwardIterator() => new FaceArrayIterator(this);
    }
}
