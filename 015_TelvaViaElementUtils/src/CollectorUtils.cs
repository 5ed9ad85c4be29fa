using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System;

namespace TelvaVia.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>The document's first 3D view (not a view template when nonTemplate).</summary>
        public static View3D GetView3D(Document doc, bool nonTemplate)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().FirstOrDefault(v => !nonTemplate || !v.IsTemplate);
        }

        public static Element GetElement(Document document, ElementId id)
        {
            return document.GetElement(id);
        }

        public static List<Element> GetElementsOfCategory(Document document, BuiltInCategory category)
        {
            return new FilteredElementCollector(document).OfCategory(category).WhereElementIsNotElementType().ToElements().ToList();
        }

        /// <summary>The views and sheets made for the assembly.</summary>
        public static List<View> GetAllAssemblyViews(AssemblyInstance assembly)
        {
            return new FilteredElementCollector(assembly.Document).OfClass(typeof(View)).Cast<View>()
                .Where(v => v.AssociatedAssemblyInstanceId == assembly.Id)
                .ToList();
        }

        /// <summary>
        /// The document's elements whose class is type (or derives from it), collected anew on each call.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(this Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }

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
