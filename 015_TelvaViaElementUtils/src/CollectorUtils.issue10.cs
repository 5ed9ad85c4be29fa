using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class CollectorUtils
    {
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
    }
}
