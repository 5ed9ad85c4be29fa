// Stand-in for the Revit API (Autodesk.Revit.DB.Wall).
namespace Autodesk.Revit.DB
{
    public class Wall : HostObject
    {
        public Wall() { Category = Category.Of(BuiltInCategory.OST_Walls); }
    }
}
