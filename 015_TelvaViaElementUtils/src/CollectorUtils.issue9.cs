using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class CollectorUtils
    {
        /// <summary>
        /// The materials of the element's geometry and paint.
        /// </summary>
        public static List<Material> GetMaterials(Element element)
        {
            return element.GetMaterialIds(false).Concat(element.GetMaterialIds(true)).Distinct()
                .Select(element.Document.GetElement).OfType<Material>().ToList();
        }

        /// <summary>
        /// The document's elements of class T (or derived from it).
        /// </summary>
        public static List<T> GetElementsByClass<T>(Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();
        }

        /// <summary>
        /// The document's line styles: the graphics styles of the subcategories of Lines.
        /// </summary>
        public static List<GraphicsStyle> GetLineStyles(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>()
                .Where(g => g.GraphicsStyleCategory?.Parent?.BuiltInCategory == BuiltInCategory.OST_Lines)
                .ToList();
        }
    }
}
