using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.ElementUtils
{
    public static class RebarUtils
    {
        /// <summary>The centre lines of every bar of the set, each bar moved to its position.</summary>
        public static List<Curve> GetRebarCenterLines(Rebar rebar, bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption)
        {
            return AllBars(rebar.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius, multiplanarOption, 0),
                rebar.NumberOfBarPositions, rebar.GetBarPositionTransform);
        }

        public static List<Curve> GetRebarCenterLines(RebarInSystem rebar, bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius)
        {
            return AllBars(rebar.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius),
                rebar.NumberOfBarPositions, rebar.Bars.GetBarPositionTransform);
        }

        public static List<Curve> GetRebarCenterLines(RebarContainerItem item, bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius)
        {
            return AllBars(item.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius),
                item.NumberOfBarPositions, item.GetBarPositionTransform);
        }

        private static List<Curve> AllBars(IList<Curve> firstBar, int positions, System.Func<int, Transform> positionTransform)
        {
            var result = new List<Curve>();
            for (int i = 0; i < System.Math.Max(1, positions); i++)
            {
                Transform t = positionTransform(i);
                result.AddRange(firstBar.Select(c => c.CreateTransformed(t)));
            }
            return result;
        }

        /// <summary>The normal of the plane the bar's shape lies in (the direction the set is laid out along).</summary>
        public static XYZ GetRebarNormal(Rebar rebar)
        {
            return rebar.Normal;
        }

        public static ElementId GetRebarShapeId(Rebar rebar)
        {
            return rebar.GetShapeId();
        }

        public static Curve GetRebarDistributionPath(Rebar rebar) => rebar.GetDistributionPath();

        public static Curve GetRebarDistributionPath(RebarInSystem rebar) => rebar.GetDistributionPath();

        public static Curve GetRebarDistributionPath(RebarContainerItem item) => item.GetDistributionPath();
    }
}
