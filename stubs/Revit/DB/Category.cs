// Stand-in for the Revit API (Autodesk.Revit.DB.Category).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Category
    {
        private static readonly Dictionary<BuiltInCategory, Category> known = new Dictionary<BuiltInCategory, Category>();
        public Category(BuiltInCategory builtInCategory, string name = null)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId(builtInCategory);
            // Names are the enum name without OST_, not Revit's display names such as Generic
            // Models.
            Name = name ?? builtInCategory.ToString().Replace("OST_", "");
            // The category type is guessed from the name here, not taken from Revit's category
            // definition.
            CategoryType = Name.EndsWith("Tags") || builtInCategory == BuiltInCategory.OST_Dimensions || builtInCategory == BuiltInCategory.OST_TextNotes
                ? CategoryType.Annotation : CategoryType.Model;
        }
        public ElementId Id { get; }
        public string Name { get; set; }
        public BuiltInCategory BuiltInCategory { get; }
        public CategoryType CategoryType { get; set; }
        public Category Parent { get; set; }
        public bool IsTagCategory => Name.EndsWith("Tags");
        public static Category GetCategory(Document document, BuiltInCategory category) => Of(category);
        public static Category GetCategory(Document document, ElementId categoryId) => Of((BuiltInCategory)categoryId.IntegerValue);
        /// <summary>Stand-in: one shared Category object per built-in category.</summary>
        public static Category Of(BuiltInCategory category)
        {
            lock (known)
            {
                if (!known.TryGetValue(category, out var c)) known[category] = c = new Category(category);
                return c;
            }
        }

        /// <summary>Elements of the category are shown in the view (not hidden there).</summary>
        public bool get_Visible(View view) => view == null || !view.GetCategoryHidden(Id);
    }
}
