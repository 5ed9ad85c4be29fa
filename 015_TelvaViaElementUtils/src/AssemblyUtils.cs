using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class AssemblyUtils
    {
        public static List<ViewSheet> GetAssemblySheets(AssemblyInstance assembly)
        {
            return CollectorUtils.GetAllAssemblyViews(assembly).OfType<ViewSheet>().OrderBy(s => s.SheetNumber).ToList();
        }

        public static Element GetMainElementOfAssembly(AssemblyInstance assembly)
        {
            return GetMainElementOfAssembly(assembly, out List<Element> members);
        }

        /// <summary>
        /// The member of the assembly's naming category the assembly is made for (the one with the
        /// lowest id when there are several), and all its members.
        /// </summary>
        public static Element GetMainElementOfAssembly(this AssemblyInstance assembly, out List<Element> members)
        {
            members = assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).OrderBy(e => e.Id.Value).ToList();
            return members.FirstOrDefault(e => e.Category != null && e.Category.Id == assembly.NamingCategoryId) ?? members.FirstOrDefault();
        }

        /// <summary>
        /// Turns the assembly's coordinate system about its origin so that its Y axis faces the
        /// orientation (the opposite way when the front view is flipped) and its Z axis stays up.
        /// Returns true when the transform changed. The element is the one the orientation was
        /// taken from, and may be null.
        /// </summary>
        public static bool SetAssemblyTransform(this AssemblyInstance assembly, XYZ orientation, Element element, bool isFlippedFrontView)
        {
            XYZ facing = new XYZ(orientation.X, orientation.Y, 0);
            if (facing.IsZeroLength())
            {
                facing = XYZ.BasisY;
            }
            facing = isFlippedFrontView ? facing.Normalize().Negate() : facing.Normalize();
            Transform current = assembly.GetTransform();
            Transform transform = Transform.Identity;
            transform.Origin = current.Origin;
            transform.BasisY = facing;
            transform.BasisZ = XYZ.BasisZ;
            transform.BasisX = facing.CrossProduct(XYZ.BasisZ).Normalize();
            if (current.BasisX.IsAlmostEqualTo(transform.BasisX) && current.BasisY.IsAlmostEqualTo(transform.BasisY) && current.BasisZ.IsAlmostEqualTo(transform.BasisZ))
            {
                return false;
            }
            assembly.SetTransform(transform);
            return true;
        }

        /// <summary>The members of the assembly.</summary>
        public static List<Element> GetAllAssemblyElements(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).Where(e => e != null).ToList();
        }

        /// <summary>
        /// The members of the assembly's naming category (what the assembly is made of, without what
        /// is fixed to it); all members when none is of that category.
        /// </summary>
        public static List<Element> GetMainElementsOfAssembly(this AssemblyInstance assembly)
        {
            var members = GetAllAssemblyElements(assembly);
            var main = members.Where(e => e.Category != null && e.Category.Id == assembly.NamingCategoryId).ToList();
            return main.Count > 0 ? main : members;
        }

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
}
