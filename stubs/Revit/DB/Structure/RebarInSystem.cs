// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarInSystem).
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public class RebarInSystem : Element
    {
        public RebarContainerItem Bars { get; } = new RebarContainerItem();
        /// <summary>The area or path reinforcement the bars belong to.</summary>
        public ElementId SystemId { get; } = ElementId.InvalidElementId;
        public XYZ Normal { get => Bars.Normal; }
        public RebarLayoutRule LayoutRule { get => Bars.LayoutRule; }
        public int NumberOfBarPositions { get => Bars.NumberOfBarPositions; }
        public double MaxSpacing { get => Bars.MaxSpacing; }
        public ElementId RebarShapeId { get => Bars.RebarShapeId; }
        public ElementId GetHostId() => HostId;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius) =>
            Bars.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius);
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) =>
            Bars.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius, multiplanarOption, barPositionIndex);
        public Line GetDistributionPath() => Bars.GetDistributionPath();
    }
}
