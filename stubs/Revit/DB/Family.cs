// Stand-in for the Revit API (Autodesk.Revit.DB): element types, families, family symbols and instances.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class ElementType : Element
    {
        public ElementType() { }
        public ElementType(Document document) : base(document) { }
        public virtual string FamilyName { get; set; } = "";
    }

    public partial class Family : Element
    {
        public Family() { }
        public Family(Document document) : base(document) { }
        public Category FamilyCategory { get => Category; set => Category = value; }
        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));
    }

    public partial class FamilySymbol : ElementType
    {
        public FamilySymbol() { }
        public FamilySymbol(Document document) : base(document) { }
        public Family Family { get; set; }
        public override string FamilyName { get => Family?.Name ?? base.FamilyName; set => base.FamilyName = value; }
        public bool IsActive { get; private set; } = true;
        public void Activate() { Document?.CheckModifiable(Id); IsActive = true; }
    }

    public partial class FamilyInstance : Element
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
        public Transform GetTransform()
        {
            var t = new Transform { BasisX = HandOrientation, BasisY = FacingOrientation, BasisZ = HandOrientation.CrossProduct(FacingOrientation) };
            if (Location is LocationPoint lp) t.Origin = lp.Point;
            else if (Location is LocationCurve lc && lc.Curve.IsBound) t.Origin = lc.Curve.GetEndPoint(0);
            return t;
        }
    }

    public partial class Level : Element
    {
        public Level() { }
        public Level(Document document) : base(document) { }
        public double Elevation { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}
