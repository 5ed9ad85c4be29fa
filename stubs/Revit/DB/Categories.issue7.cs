// Stand-in for the Revit API (Autodesk.Revit.DB.Categories): Revit's named indexer Item, called as
// get_Item(BuiltInCategory); the stand-in's C# indexer reserves that name, so it is served here.
namespace Autodesk.Revit.DB
{
    public static class CategoriesItemIssue7
    {
        public static Category get_Item(this Categories categories, BuiltInCategory category) => categories[category];
    }
}
