// Stand-in for the Revit API (Autodesk.Revit.DB.LocationPoint).
namespace Autodesk.Revit.DB
{
    public class LocationPoint : Location
    {
        private XYZ point;
        public LocationPoint(XYZ point, double rotation = 0) { this.point = point; Rotation = rotation; }
        public XYZ Point { get => point; set { Changed(); point = value; } }
        public double Rotation { get; private set; }
        public override bool Move(XYZ translation) { Point = point + translation; return true; }
    }
}
