// Stand-in for the Revit API (Autodesk.Revit.DB.SketchPlane).
namespace Autodesk.Revit.DB
{
    public class SketchPlane : Element
    {
        public Plane Plane { get; set; }
        public static SketchPlane Create(Document document, Plane plane) => document.AddNew(new SketchPlane { Plane = plane });
    }
}
