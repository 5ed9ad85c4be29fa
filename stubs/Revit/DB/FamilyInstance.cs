// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyInstance).
using System.Collections.Generic;
using Autodesk.Revit.DB.Structure;
using System.Linq;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {

        public FamilyInstance() { }
        public FamilyInstance(Document document) : base(document) { }
        public FamilySymbol Symbol
        {
            get => Document?.GetElement(TypeId) as FamilySymbol;
            set => TypeId = value?.Id ?? ElementId.InvalidElementId;
        }
        public Element Host => Document?.GetElement(HostId);
        public StructuralType StructuralType { get; set; } = StructuralType.NonStructural;
        public XYZ FacingOrientation { get; set; } = XYZ.BasisY;
        public XYZ HandOrientation { get; set; } = XYZ.BasisX;
        /// <summary>Stand-in: the id of the family instance this one is nested in.</summary>
        public ElementId SuperComponentId { get; set; } = ElementId.InvalidElementId;
        public ICollection<ElementId> GetSubComponentIds() =>
            Document.Elements.OfType<FamilyInstance>().Where(f => f.SuperComponentId == Id).Select(f => f.Id).ToList();

        /// <summary>The space that holds the instance's location point (a curve's middle), or null.</summary>
        public Space Space
        {
            get
            {
                var point = Location is LocationPoint lp ? lp.Point : (Location as LocationCurve)?.Curve.Evaluate(0.5, true);
                return point == null || Document == null ? null : Document.Elements.OfType<Space>().FirstOrDefault(s => s.IsPointInSpace(point));
            }
        }

        /// <summary>The reference of the host face a face-based instance sits on; null for others.</summary>
        public Reference HostFace { get; }

        /// <summary>The material kind of a structural instance (steel, concrete, precast, ...).</summary>
        public Autodesk.Revit.DB.Structure.StructuralMaterialType StructuralMaterialType { get; }
    }
}
