// Stand-in for the Revit API (Autodesk.Revit.DB.IntersectionResultArray).
namespace Autodesk.Revit.DB
{
    public class IntersectionResultArray : System.Collections.Generic.List<IntersectionResult>
    {
        public void Append(IntersectionResult r) => Add(r);
    }
}
