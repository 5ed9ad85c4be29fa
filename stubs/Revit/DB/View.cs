// Stand-in for the Revit API (Autodesk.Revit.DB): views and sheets as plain elements of the model; a view's
// name is unique among the views of its kind.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        public View() { Category = Category.Of(BuiltInCategory.OST_Views); }
        public View(Document document) : this() { document?.AddElement(this); }
        public ViewType ViewType { get; set; } = ViewType.FloorPlan;
        public int Scale { get; set; } = 50;
        public bool IsTemplate { get; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public ViewDetailLevel DetailLevel { get; } = ViewDetailLevel.Coarse;
        /// <summary>Stand-in: the centre of the crop box the view was made with (its section box), moving with it.</summary>
        public XYZ Origin => CropBox == null ? XYZ.Zero : CropBox.Transform.OfPoint((CropBox.Min + CropBox.Max) / 2);
        /// <summary>As in Revit, a name another view of the same kind has is refused (sheets go by their numbers).</summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document != null && ViewType != ViewType.DrawingSheet && Document.Elements.OfType<View>().Any(v => v != this && v.ViewType == ViewType && v.Name == value))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("The name \"" + value + "\" is already in use by another view.");
                base.Name = value;
            }
        }
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public BoundingBoxXYZ CropBox { get; set; }
        public Level GenLevel { get; }
        public ElementId AssociatedAssemblyInstanceId { get; set; } = ElementId.InvalidElementId;
        /// <summary>Stand-in: ids of elements hidden in this view.</summary>
        public HashSet<ElementId> HiddenIds { get; } = new HashSet<ElementId>();
        public void HideElements(ICollection<ElementId> ids) { Document?.CheckModifiable(Id); foreach (var id in ids) HiddenIds.Add(id); }
        public void UnhideElements(ICollection<ElementId> ids) { Document?.CheckModifiable(Id); foreach (var id in ids) HiddenIds.Remove(id); }

        /// <summary>Stand-in: what the view shows: its own annotation and the model elements it does not hide
        /// (an assembly's view shows only the assembly's members).</summary>
        public virtual bool Shows(Element e)
        {
            if (HiddenIds.Contains(e.Id) || e is View) return false;
            if (e.ViewSpecific) return e.OwnerViewId == Id;
            if (AssociatedAssemblyInstanceId != ElementId.InvalidElementId)
                return e.AssemblyInstanceId == AssociatedAssemblyInstanceId || e.Id == AssociatedAssemblyInstanceId;
            return true;
        }

        private readonly System.Collections.Generic.HashSet<ElementId> _hiddenCategories = new System.Collections.Generic.HashSet<ElementId>();
        public bool GetCategoryHidden(ElementId categoryId) => _hiddenCategories.Contains(categoryId);
    }
}
