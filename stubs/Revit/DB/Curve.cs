// Stand-in for the Revit API (Autodesk.Revit.DB.Curve).
using System;

namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        protected XYZ start, end;
        public bool IsBound { get; protected set; } = true;
        public XYZ GetEndPoint(int index)
        {
            if (!IsBound) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve is unbound.");
            if (index != 0 && index != 1) throw new ArgumentOutOfRangeException(nameof(index));
            return index == 0 ? start : end;
        }
        public Reference GetEndPointReference(int index) => new Reference(null) { EndIndex = index, Target = this };
        public abstract double Length { get; }
        public double ApproximateLength => Length;
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public Reference Reference { get; set; }
        /// <summary>
        /// Base curves give null here, so Distance gives NaN; Revit projects onto any curve.
        /// </summary>
        public virtual IntersectionResult Project(XYZ point) => null;
        public double Distance(XYZ point) { var r = Project(point); return r == null ? double.NaN : r.Distance; }

        public Curve Clone() => (Curve)MemberwiseClone();
    }
}
