// Stand-in for the Revit API (Autodesk.Revit.DB.CurveElement, ModelCurve, Part, Element.GetGeometryObjectFromReference).
namespace Autodesk.Revit.DB
{
    public partial class CurveElement : Element
    {
        public SketchPlane SketchPlane { get; set; }
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
    }

    public partial class ModelCurve : CurveElement
    {
    }

    public partial class Part : Element
    {
    }

    public partial class Element
    {
        public GeometryObject GetGeometryObjectFromReference(Reference reference) => reference?.Target;
    }
}
