// Stand-in for the Revit API (Autodesk.Revit.DB.PlanarFace).
using System;

namespace Autodesk.Revit.DB
{
    public class PlanarFace : Face
    {
        internal XYZ[] Corners;
        public PlanarFace(XYZ normal, XYZ origin, int index, Element owner)
        {
            FaceNormal = normal.Normalize(); Origin = origin; Index = index; Owner = owner;
            Reference = new Reference(owner) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_SURFACE, Target = this };
        }
        public XYZ FaceNormal { get; }
        public XYZ Origin { get; }
        /// <summary>
        /// Assumes a rectangle from corners 0, 1, 3 and is zero without corners; Revit gives the
        /// true area.
        /// </summary>
        public override double Area => Corners == null ? 0 : (Corners[1] - Corners[0]).GetLength() * (Corners[3] - Corners[0]).GetLength();
        public override XYZ ComputeNormal(UV point) => FaceNormal;
        public override XYZ Evaluate(UV p) => Corners == null ? Origin : Corners[0] + (Corners[1] - Corners[0]) * p.U + (Corners[3] - Corners[0]) * p.V;
        public override IntersectionResult Project(XYZ point)
        {
            var d = (point - Origin).DotProduct(FaceNormal);
            var q = point - FaceNormal * d;
            if (Corners != null)
            {
                var u = Corners[1] - Corners[0]; var v = Corners[3] - Corners[0];
                var uu = (q - Corners[0]).DotProduct(u) / u.DotProduct(u);
                var vv = (q - Corners[0]).DotProduct(v) / v.DotProduct(v);
                if (uu < -1e-9 || vv < -1e-9 || uu > 1 + 1e-9 || vv > 1 + 1e-9) return null;
                return new IntersectionResult { XYZPoint = q, Distance = Math.Abs(d), UVPoint = new UV(uu, vv) };
            }
            return new IntersectionResult { XYZPoint = q, Distance = Math.Abs(d) };
        }
    }
}
