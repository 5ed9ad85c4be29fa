using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ElementExtensions
    {
        /// <summary>The element that hosts this one, or null.</summary>
        public static Element GetHost(this Element element)
        {
            if (element is FamilyInstance instance)
            {
                return instance.Host;
            }
            return ElementInfoCS.GetHostElement(element);
        }

        public static bool IsElementOfCategory(this Element element, BuiltInCategory category)
        {
            return element?.Category != null && element.Category.Id.IntegerValue == (int)category;
        }
    }
}
