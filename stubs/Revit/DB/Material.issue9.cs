// Stand-in for the Revit API (Autodesk.Revit.DB.Material, Element.GetMaterialIds, Wall): materials are
// elements of the model; an element's material is its structural material or material parameter (or its
// type's), and the faces of its box solid carry it.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Material : Element
    {
        public Material() { Category = Category.Of(BuiltInCategory.OST_Materials); }
    }

    public partial class Element
    {
        /// <summary>Material ids of the element's geometry (paint materials: none in the stand-in).</summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            if (returnPaintMaterials) return new List<ElementId>();
            var id = BoxMaterialId();
            return id == ElementId.InvalidElementId ? new List<ElementId>() : new List<ElementId> { id };
        }

        /// <summary>Stand-in: the element's material, from its structural material or material parameter, else its type's.</summary>
        internal ElementId BoxMaterialId()
        {
            foreach (var e in new[] { this, Document?.GetElement(TypeId) })
            {
                if (e == null) continue;
                foreach (var bip in new[] { BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, BuiltInParameter.MATERIAL_ID_PARAM })
                {
                    var id = e.parameters.FirstOrDefault(p => p.Definition.BuiltInParameter == bip)?.AsElementId();
                    if (id != null && id != ElementId.InvalidElementId) return id;
                }
            }
            return ElementId.InvalidElementId;
        }
    }

    public partial class HostObject : Element { }

    public partial class Wall : HostObject
    {
        public Wall() { Category = Category.Of(BuiltInCategory.OST_Walls); }
        public double Width { get; set; }
        public XYZ Orientation { get; set; } = XYZ.BasisY;
    }
}
