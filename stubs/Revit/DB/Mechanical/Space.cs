// Stand-in for the Revit API (Autodesk.Revit.DB.Mechanical.Space): an MEP space, its extent its bounding box.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        public Space() { Category = Category.Of(BuiltInCategory.OST_MEPSpaces); }
        public bool IsPointInSpace(XYZ point) => Contains(point);
    }
}
