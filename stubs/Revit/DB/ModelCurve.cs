// Stand-in for the Revit API (Autodesk.Revit.DB.CurveElement, ModelCurve, Part, Element.GetGeometryObjectFromReference).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : CurveElement
    {
    }
}
