// Stand-in for the Revit API (Autodesk.Revit.DB.DimensionType): the type of a dimension.
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType
    {
        public DimensionType() { Category = Category.Of(BuiltInCategory.OST_Dimensions); }
    }
}
