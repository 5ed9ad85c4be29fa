// Stand-in for the Revit API (Autodesk.Revit.DB.View3D).
namespace Autodesk.Revit.DB
{
    public class View3D : View
    {
        public View3D() { ViewType = ViewType.ThreeD; }
    }
}
