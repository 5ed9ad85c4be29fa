// Stand-in for the Revit API (Autodesk.Revit.DB.AssemblyInstance): creating an assembly from member
// elements, its name (refused when another assembly of its naming category has it) and naming category, its transform, and disassembling it.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class AssemblyInstance : Element
    {
        private Transform transform = Transform.Identity;

        public ElementId NamingCategoryId { get; set; } = ElementId.InvalidElementId;
        public string AssemblyTypeName { get => Name; set => Name = value; }
        /// <summary>As in Revit, a new name that another assembly of the same naming category has is refused.</summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document != null && value != base.Name && Document.Elements.OfType<AssemblyInstance>().Any(a => a != this && a.NamingCategoryId == NamingCategoryId && a.Name == value))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("The name \"" + value + "\" is already in use by another assembly.");
                base.Name = value;
            }
        }

        /// <summary>Makes an assembly of the members (none may already be in an assembly); it is named after
        /// its naming category and a number, as Revit does.</summary>
        public static AssemblyInstance Create(Document document, ICollection<ElementId> assemblyMemberIds, ElementId namingCategoryId)
        {
            document.CheckModifiable();
            var members = assemblyMemberIds.Select(document.GetElement).ToList();
            if (members.Count == 0 || members.Any(m => m == null || m.AssemblyInstanceId != ElementId.InvalidElementId))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The members cannot be made into an assembly.");
            var category = Category.GetCategory(document, namingCategoryId);
            int number = document.Elements.OfType<AssemblyInstance>().Count() + 1;
            var assembly = document.AddNew(new AssemblyInstance { NamingCategoryId = namingCategoryId, Name = (category?.Name ?? "Assembly") + " " + number.ToString("000") });
            foreach (var m in members) { document.MarkModified(m.Id); m.AssemblyInstanceId = assembly.Id; }
            var boxes = members.Where(m => m.BoundingBox != null).Select(m => m.BoundingBox).ToList();
            if (boxes.Count > 0)
            {
                assembly.BoundingBox = new BoundingBoxXYZ
                {
                    Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                    Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z)),
                };
                assembly.transform = Transform.CreateTranslation(assembly.BoundingBox.Min);
            }
            return assembly;
        }

        public Transform GetTransform() => transform;
        public void SetTransform(Transform value) { Document?.MarkModified(Id); transform = value; }

        public void AddMemberIds(ICollection<ElementId> ids)
        {
            foreach (var e in ids.Select(Document.GetElement).Where(e => e != null)) { Document.MarkModified(e.Id); e.AssemblyInstanceId = Id; }
        }

        public void RemoveMemberIds(ICollection<ElementId> ids)
        {
            foreach (var e in ids.Select(Document.GetElement).Where(e => e != null && e.AssemblyInstanceId == Id)) { Document.MarkModified(e.Id); e.AssemblyInstanceId = ElementId.InvalidElementId; }
        }

        /// <summary>Releases the members and deletes the assembly; returns the ids of the released members.</summary>
        public ICollection<ElementId> Disassemble()
        {
            Document.CheckModifiable();
            var members = GetMemberIds();
            RemoveMemberIds(members);
            Document.Delete(Id);
            return members;
        }

        public AssemblyInstance() { Category = Category.Of(BuiltInCategory.OST_Assemblies); }

        public ICollection<ElementId> GetMemberIds() =>
            Document.Elements.Where(e => e.AssemblyInstanceId == Id).Select(e => e.Id).ToList();
    }
}
