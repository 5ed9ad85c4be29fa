// Stand-in for the Revit API (Autodesk.Revit.DB.DetailCurve).
namespace Autodesk.Revit.DB
{
    public class DetailCurve : CurveElement
    {
        public DetailCurve() { Category = Category.Of(BuiltInCategory.OST_Lines); }
    }
}
