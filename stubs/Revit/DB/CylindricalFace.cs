// Stand-in for the Revit API (Autodesk.Revit.DB.CylindricalFace).
namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: a cylindrical face (the stand-in's box solids have none; holes made as cylinders use it).</summary>
    public class CylindricalFace : Face
    {
        public XYZ Axis { get; } = XYZ.BasisZ;
        public XYZ Origin { get; } = XYZ.Zero;
        public override double Area => 0;
        public override XYZ ComputeNormal(UV point) => Axis.CrossProduct(XYZ.BasisX).IsZeroLength() ? XYZ.BasisY : Axis.CrossProduct(XYZ.BasisX).Normalize();
        public override IntersectionResult Project(XYZ point) => null;
        public override XYZ Evaluate(UV point) => Origin;
    }
}
