// Stand-in for the Revit API (Autodesk.Revit.DB.FaceArrayIterator).
namespace Autodesk.Revit.DB
{
    public class FaceArrayIterator
    {
        private readonly FaceArray _faces;
        private int _index = -1;
        public FaceArrayIterator(FaceArray faces) { _faces = faces; }
        public bool MoveNext() => ++_index < _faces.Count;
        public object Current => _faces[_index];
    }
}
