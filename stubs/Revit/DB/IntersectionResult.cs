// Stand-in for the Revit API (Autodesk.Revit.DB.IntersectionResult).
namespace Autodesk.Revit.DB
{
    public class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public double Parameter { get; set; }
        public double Distance { get; set; }
        public UV UVPoint { get; set; }
    }
}
