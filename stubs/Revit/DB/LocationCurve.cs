// Stand-in for the Revit API (Autodesk.Revit.DB.LocationCurve).
namespace Autodesk.Revit.DB
{
    public class LocationCurve : Location
    {
        private Curve curve;
        public LocationCurve(Curve curve) { this.curve = curve; }
        public Curve Curve { get => curve; set { Changed(); curve = value; } }
        public override bool Move(XYZ translation) { Curve = curve.CreateTransformed(Transform.CreateTranslation(translation)); return true; }
    }
}
