using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class VectorUtils
    {
        /// <summary>
        /// True when the unit vectors, taken as points, lie within tolerance of each other, either
        /// way round.
        /// </summary>
        public static bool IsVectorsEqualAnySideByPointCompare(XYZ first, XYZ second, double tolerance)
        {
            XYZ a = first.Normalize();
            XYZ b = second.Normalize();
            return a.DistanceTo(b) <= tolerance || a.DistanceTo(b.Negate()) <= tolerance;
        }

        /// <summary>
        /// The direction the element faces: a family instance's facing orientation; for an element
        /// on a line, the horizontal normal of the line; else the Y axis.
        /// </summary>
        public static XYZ CalculateFacingOrientation(Element element)
        {
            if (element is FamilyInstance instance && !(element.Location is LocationCurve))
            {
                return instance.FacingOrientation;
            }
            if (element?.Location is LocationCurve lc && lc.Curve is Line line)
            {
                XYZ normal = XYZ.BasisZ.CrossProduct(line.Direction);
                if (!normal.IsZeroLength())
                {
                    return normal.Normalize();
                }
            }
            return XYZ.BasisY;
        }

        /// <summary>
        /// True when the two vectors point the same way or exactly opposite ways, whatever their
        /// lengths.
        /// </summary>
        public static bool IsVectorsEqualAnySide(XYZ first, XYZ second)
        {
            XYZ a = first.Normalize();
            XYZ b = second.Normalize();
            return a.IsAlmostEqualTo(b, 1e-6) || a.IsAlmostEqualTo(b.Negate(), 1e-6);
        }

        /// <summary>
        /// The vector with its part along the plane's normal taken away.
        /// </summary>
        public static XYZ GetVectorOnPlane(this XYZ vector, Plane plane)
        {
            var n = plane.Normal.Normalize();
            return vector - n * vector.DotProduct(n);
        }

        /// <summary>
        /// Same direction (both normalized, within 1e-6).
        /// </summary>
        public static bool IsVectorsEqual(this XYZ first, XYZ second)
        {
            if (first == null || second == null)
                return false;
            return first.Normalize().IsAlmostEqualTo(second.Normalize(), 1e-6);
        }

        /// <summary>
        /// The direction from start to end (unit length; zero when the points coincide).
        /// </summary>
        public static XYZ GetVector(this XYZ start, XYZ end)
        {
            return (end - start).Normalize();
        }

        /// <summary>
        /// Square to each other (within 1e-6 after normalizing).
        /// </summary>
        public static bool IsVectorsPerpendicular(this XYZ first, XYZ second)
        {
            return System.Math.Abs(first.Normalize().DotProduct(second.Normalize())) < 1e-6;
        }

        /// <summary>
        /// Unit direction of a line (start to end); for an arc, its normal.
        /// </summary>
        public static XYZ GetVectorOfCurve(this Curve curve)
        {
            if (curve is Line line)
                return line.Direction.Normalize();
            if (curve is Arc arc)
                return arc.Normal.Normalize();
            return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
        }

        /// <summary>
        /// The vector has a positive part along side.
        /// </summary>
        public static bool IsVectorPointingToSide(this XYZ vector, XYZ side)
        {
            return vector.DotProduct(side) > 1e-9;
        }

        /// <summary>The vectors lie on one line (same or opposite way), within the tolerance.</summary>
        public static bool IsCollinearVectors(XYZ a, XYZ b, double tolerance)
        {
            return a.Normalize().CrossProduct(b.Normalize()).GetLength() <= tolerance;
        }
    }
}
