// Stand-in for the Revit API (Autodesk.Revit.DB.Level).
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        public Level() { }
        public Level(Document document) : base(document) { }
        public double Elevation { get; set; }
    }
}
