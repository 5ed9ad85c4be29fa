// Stand-in for the Revit API (Autodesk.Revit.DB.Arc).
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        private double a0, a1;
        /// <summary>
        /// No argument checks here, whereas Revit throws for non-orthogonal axes or an endAngle not
        /// above startAngle.
        /// </summary>
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            var arc = new Arc { Center = center, Radius = radius, XDirection = xAxis.Normalize(), YDirection = yAxis.Normalize(), a0 = startAngle, a1 = endAngle };
            arc.start = arc.At(startAngle); arc.end = arc.At(endAngle);
            return arc;
        }
        private XYZ At(double angle) => Center + XDirection * (Radius * Math.Cos(angle)) + YDirection * (Radius * Math.Sin(angle));
        public override double Length => Radius * Math.Abs(a1 - a0);
        public override XYZ Evaluate(double parameter, bool normalized) => At(normalized ? a0 + (a1 - a0) * parameter : parameter);
        public override Curve CreateTransformed(Transform t)
        {
            var arc = Create(t.OfPoint(Center), Radius, a0, a1, t.OfVector(XDirection), t.OfVector(YDirection));
            return arc;
        }
    }
}
