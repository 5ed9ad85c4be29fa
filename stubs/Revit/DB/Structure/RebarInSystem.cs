// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarInSystem).
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public class RebarInSystem : Element
    {
        public RebarInSystem() { Category = Category.Of(BuiltInCategory.OST_Rebar); }
        public RebarContainerItem Bars { get; } = new RebarContainerItem();
        /// <summary>The area or path reinforcement the bars belong to.</summary>
        public ElementId SystemId { get; set; } = ElementId.InvalidElementId;
        public XYZ Normal { get => Bars.Normal; set => Bars.Normal = value; }
        public RebarLayoutRule LayoutRule { get => Bars.LayoutRule; set => Bars.LayoutRule = value; }
        public int NumberOfBarPositions { get => Bars.NumberOfBarPositions; set => Bars.NumberOfBarPositions = value; }
        public double MaxSpacing { get => Bars.MaxSpacing; set => Bars.MaxSpacing = value; }
        public ElementId RebarShapeId { get => Bars.RebarShapeId; set => Bars.RebarShapeId = value; }
        public ElementId GetHostId() => HostId;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius) =>
            Bars.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius);
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) =>
            Bars.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius, multiplanarOption, barPositionIndex);
        public Line GetDistributionPath() => Bars.GetDistributionPath();
    }
}
