using System;
using Autodesk.Revit.DB;

namespace Tallenex.Revit.Truss
{
    /// <summary>
    /// The plan geometry of a truss: it stands at its location point and spans along its hand orientation
    /// for the length its "Span" parameter holds.
    /// </summary>
    public static class TrussGeometry
    {
        public const string SPAN = "Span";
        public const string HEIGHT = "Height";

        public static XYZ GetOrigin(FamilyInstance truss)
        {
            return (truss.Location as LocationPoint)?.Point;
        }

        public static double GetSpan(FamilyInstance truss)
        {
            return truss.LookupParameter(SPAN)?.AsDouble() ?? 0;
        }

        /// <summary>
        /// Where the line, taken as endless, crosses the truss axis in plan: the distance from the truss
        /// origin along its span direction, or null when the two are parallel.
        /// </summary>
        public static double? AxisCrossing(FamilyInstance truss, Line line)
        {
            XYZ o = GetOrigin(truss);
            XYZ d = truss.HandOrientation;
            XYZ a = line.GetEndPoint(0);
            XYZ e = line.GetEndPoint(1) - a;
            double det = d.X * e.Y - d.Y * e.X;
            if (o == null || Math.Abs(det) < 1e-9)
                return null;
            return ((a.X - o.X) * e.Y - (a.Y - o.Y) * e.X) / det;
        }
    }
}
