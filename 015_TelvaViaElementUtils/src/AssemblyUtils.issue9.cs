using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class AssemblyUtils
    {
        /// <summary>The assembly's members.</summary>
        public static List<Element> GetMembers(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).ToList();
        }

        public static void AddMembers(ref AssemblyInstance assembly, List<ElementId> ids)
        {
            var current = new HashSet<ElementId>(assembly.GetMemberIds());
            var added = ids.Where(x => !current.Contains(x)).ToList();
            if (added.Count > 0)
                assembly.AddMemberIds(added);
        }

        public static void RemoveMembers(ref AssemblyInstance assembly, List<ElementId> ids)
        {
            var current = new HashSet<ElementId>(assembly.GetMemberIds());
            var removed = ids.Where(current.Contains).ToList();
            if (removed.Count > 0)
                assembly.RemoveMemberIds(removed);
        }

        /// <summary>Other instances of the document share the assembly's type (its name).</summary>
        public static bool HasMoreThanOneAssemblyInstance(this AssemblyInstance assembly)
        {
            return new FilteredElementCollector(assembly.Document).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>().Count(x => x.AssemblyTypeName == assembly.AssemblyTypeName) > 1;
        }

        /// <summary>Deletes the elements (those still in the document).</summary>
        public static void DeleteElements(this List<Element> elements, Document doc)
        {
            var ids = elements.Where(e => e != null && doc.GetElement(e.Id) != null).Select(e => e.Id).ToList();
            if (ids.Count > 0)
                doc.Delete(ids);
        }
    }

    public static partial class CollectorUtils
    {
        /// <summary>The document's first 3D view (not a view template when nonTemplate).</summary>
        public static View3D GetView3D(Document doc, bool nonTemplate)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().FirstOrDefault(v => !nonTemplate || !v.IsTemplate);
        }
    }
}
