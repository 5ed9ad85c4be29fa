// Stand-in for the Revit API (Autodesk.Revit.DB.Categories.get_Item): the indexer under the name the callers use,
// which C# reserves for the indexer itself, so it stands here as an extension.
namespace Autodesk.Revit.DB
{
    public static class CategoriesExtensions
    {
        public static Category get_Item(this Categories categories, BuiltInCategory category) => categories[category];
    }
}
