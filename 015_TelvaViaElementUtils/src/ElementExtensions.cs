using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class ElementExtensions
    {
        /// <summary>The element's Mark, "" when it has none.</summary>
        public static string GetMark(this Element element)
        {
            return ParameterUtilsAc.GetMark(element);
        }

        /// <summary>The sum of the elements' computed volumes; an element without one adds nothing.</summary>
        public static double CalculateElementsVolume(this IEnumerable<Element> elements)
        {
            return elements.Where(e => e != null)
                .Select(e => e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED))
                .Where(p => p != null && p.HasValue)
                .Sum(p => p.AsDouble());
        }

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
