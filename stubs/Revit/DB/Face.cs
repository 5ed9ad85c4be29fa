// Stand-in for the Revit API (Autodesk.Revit.DB.Face).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class Face : GeometryObject
    {
        internal Element Owner;
        public Reference Reference { get; protected set; }
        public int Index { get; protected set; }
        public Solid Solid { get; internal set; }
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
        public ElementId MaterialElementId { get; set; } = ElementId.InvalidElementId;
        public abstract double Area { get; }
        public abstract XYZ ComputeNormal(UV point);
        public abstract IntersectionResult Project(XYZ point);
        public abstract XYZ Evaluate(UV point);
        /// <summary>
        /// The stub always returns the unit square, whereas Revit returns the face's own UV
        /// parameter range.
        /// </summary>
        public BoundingBoxUV GetBoundingBox() => new BoundingBoxUV(0, 0, 1, 1);

        /// <summary>Where a line crosses the face: the point where it meets the face's surface inside the face.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            // The stub treats any curve other than a Line as disjoint, whereas Revit intersects
            // faces with curves of every kind.
            var line = curve as Line;
            var n = ComputeNormal(new UV(0.5, 0.5));
            if (line == null || n == null) return SetComparisonResult.Disjoint;
            XYZ p0 = line.IsBound ? line.GetEndPoint(0) : line.Origin;
            XYZ dir = line.IsBound ? line.GetEndPoint(1) - p0 : line.Direction;
            double den = dir.DotProduct(n);
            if (System.Math.Abs(den) < 1e-12) return SetComparisonResult.Disjoint;
            double t = (Evaluate(new UV(0.5, 0.5)) - p0).DotProduct(n) / den;
            if (line.IsBound && (t < -1e-9 || t > 1 + 1e-9)) return SetComparisonResult.Disjoint;
            var hit = Project(p0 + dir * t);
            if (hit == null) return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray { new IntersectionResult { XYZPoint = hit.XYZPoint, UVPoint = hit.UVPoint, Parameter = t } };
            return SetComparisonResult.Overlap;
        }
    }
}
