using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Tallenex.Revit.Truss.TrussGridUtils
{
    /// <summary>
    /// The plan geometry of a 3D grid: its axis line, on which the trusses stand at the grid's spacing,
    /// each truss spanning to the right of the axis.
    /// </summary>
    public static class GridGeometry
    {
        /// <summary>Distance below which two plan positions count as the same.</summary>
        public const double Tolerance = 0.01;

        /// <summary>The grid's axis, or null when the grid is not placed along a line.</summary>
        public static Line GetGridLine(FamilyInstance grid)
        {
            return (grid.Location as LocationCurve)?.Curve as Line;
        }

        /// <summary>The axis direction in plan, of unit length.</summary>
        public static XYZ PlanDirection(Line line)
        {
            XYZ d = line.GetEndPoint(1) - line.GetEndPoint(0);
            return new XYZ(d.X, d.Y, 0).Normalize();
        }

        /// <summary>The plan length of the axis.</summary>
        public static double PlanLength(Line line)
        {
            XYZ d = line.GetEndPoint(1) - line.GetEndPoint(0);
            return Math.Sqrt(d.X * d.X + d.Y * d.Y);
        }

        /// <summary>The direction the trusses span in: the axis turned a right angle clockwise in plan.</summary>
        public static XYZ SpanDirection(Line line)
        {
            return PlanDirection(line).CrossProduct(XYZ.BasisZ).Normalize();
        }

        /// <summary>How far along the axis the point lies, in plan.</summary>
        public static double ParameterOnGrid(Line line, XYZ point)
        {
            return (point - line.GetEndPoint(0)).DotProduct(PlanDirection(line));
        }

        /// <summary>Plan distance from the point to the axis between its ends.</summary>
        public static double PlanDistance(Line line, XYZ point)
        {
            double t = Math.Max(0, Math.Min(PlanLength(line), ParameterOnGrid(line, point)));
            XYZ d = point - PointAt(line, t);
            return Math.Sqrt(d.X * d.X + d.Y * d.Y);
        }

        /// <summary>The point at the plan distance t along the axis, at the axis' start height.</summary>
        public static XYZ PointAt(Line line, double t)
        {
            return line.GetEndPoint(0) + PlanDirection(line) * t;
        }

        /// <summary>The truss positions along the axis: its start and every spacing after it up to its end.</summary>
        public static List<double> GetPositions(Line line, double spacing)
        {
            var positions = new List<double>();
            if (spacing <= Tolerance)
                return positions;
            for (double t = 0; t <= PlanLength(line) + Tolerance; t += spacing)
                positions.Add(t);
            return positions;
        }
    }
}
