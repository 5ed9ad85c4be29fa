// Stand-in for the Revit API (Autodesk.Revit.DB.IntersectionResultArray).
namespace Autodesk.Revit.DB
{
    public class IntersectionResultArray : System.Collections.Generic.List<IntersectionResult>
    {
        public int Size => Count;
        public void Append(IntersectionResult r) => Add(r);
        public IntersectionResult get_Item(int i) => this[i];
    }
}
