using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class ElementExtensions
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
    }
}
