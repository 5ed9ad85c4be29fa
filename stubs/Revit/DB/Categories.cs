// Stand-in for the Revit API (Autodesk.Revit.DB.Categories).
namespace Autodesk.Revit.DB
{
    public class Categories
    {
        public Category this[BuiltInCategory category] => Category.Of(category);
    }
}
