using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class CurveUtils
    {
        /// <summary>
        /// End point 0 or 1 of a bound curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        /// <summary>
        /// The point halfway along a bound curve; the origin of an unbound one.
        /// </summary>
        public static XYZ GetMiddlePointOfCurve(this Curve curve)
        {
            return curve.IsBound ? curve.Evaluate(0.5, true) : curve.Evaluate(0, false);
        }

        /// <summary>
        /// The curve element's curve, a line in model coordinates.
        /// </summary>
        public static Line GetLineInModelSpace(this CurveElement curveElement, Document doc)
        {
            return curveElement.GeometryCurve as Line;
        }

        /// <summary>
        /// The curves of the edges of a loop.
        /// </summary>
        public static System.Collections.Generic.List<Curve> GetEdgesAsCurves(this EdgeArray edges)
        {
            var result = new System.Collections.Generic.List<Curve>();
            foreach (Edge e in edges)
                result.Add(e.AsCurve());
            return result;
        }

        /// <summary>The two curves run the same way (their directions are parallel, either sense).</summary>
        public static bool IsCollinearCurves(Curve a, Curve b)
        {
            return VectorUtils.IsVectorsEqualAnySide(a.GetVectorOfCurve(), b.GetVectorOfCurve());
        }

        /// <summary>The first curve lies on the second (both its ends do).</summary>
        public static bool IsOnCurve(Curve part, Curve whole)
        {
            return IntersectionUtils.IsCurvesSubsetOrEqual(part, whole);
        }

        /// <summary>A point the curve goes through: its start, or its origin when it is unbound.</summary>
        public static XYZ GetAnyPointOfUnboundCurve(this Curve curve)
        {
            return curve.IsBound ? curve.GetEndPoint(0) : curve.Evaluate(0, false);
        }
    }
}
