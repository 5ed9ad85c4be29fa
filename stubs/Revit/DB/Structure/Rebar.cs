// Stand-in for the Revit API (Autodesk.Revit.DB.Structure rebars): a Rebar is a set of equal bars; its
// first bar's centreline is kept in model coordinates and the other bars lie at MaxSpacing along its
// Normal (the distribution direction). RebarInSystem is a bar set made by an area or path reinforcement
// (its system); a RebarContainer holds several bar sets (items). Shapes and bar types are elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Structure
{
    public class Rebar : Element
    {
        public Rebar() { Category = Category.Of(BuiltInCategory.OST_Rebar); }
        /// <summary>Stand-in: the bars.</summary>
        public RebarContainerItem Bars { get; } = new RebarContainerItem();
        public XYZ Normal { get => Bars.Normal; set => Bars.Normal = value; }
        public RebarLayoutRule LayoutRule { get => Bars.LayoutRule; set => Bars.LayoutRule = value; }
        public int NumberOfBarPositions { get => Bars.NumberOfBarPositions; set => Bars.NumberOfBarPositions = value; }
        public double MaxSpacing { get => Bars.MaxSpacing; set => Bars.MaxSpacing = value; }
        public ElementId GetShapeId() => Bars.RebarShapeId;
        public ElementId GetHostId() => HostId;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) =>
            Bars.GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius, multiplanarOption, barPositionIndex);
        public Transform GetBarPositionTransform(int barPositionIndex) => Bars.GetBarPositionTransform(barPositionIndex);
        public Line GetDistributionPath() => Bars.GetDistributionPath();

        /// <summary>
        /// A bar set's geometry: the centre lines of its bars; seen in a view, each bar also shows
        /// the lines across its two ends (a bar diameter long, in the view's plane). Every line has a
        /// reference a dimension can use.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var curves = new List<GeometryObject>();
            double diameter = (Document?.GetElement(TypeId) as RebarBarType)?.BarDiameter ?? 0.04;
            for (int i = 0; i < Math.Max(1, NumberOfBarPositions); i++)
            {
                List<Curve> bar = GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves, i).ToList();
                curves.AddRange(bar);
                if (options?.View != null && bar.Count > 0)
                {
                    curves.Add(EndLine(bar[0], 0, options.View.ViewDirection, diameter));
                    curves.Add(EndLine(bar[bar.Count - 1], 1, options.View.ViewDirection, diameter));
                }
            }
            foreach (Curve c in curves.Cast<Curve>())
                c.Reference = new Reference(this) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_LINEAR, Target = c };
            return new GeometryElement(curves);
        }

        private static Curve EndLine(Curve segment, int end, XYZ viewDirection, double diameter)
        {
            XYZ p = segment.GetEndPoint(end);
            XYZ across = (segment.GetEndPoint(1) - segment.GetEndPoint(0)).CrossProduct(viewDirection).Normalize() * (diameter / 2);
            return Line.CreateBound(p - across, p + across);
        }

        /// <summary>Stand-in: a straight bar set, hosted by host, with its box around the bars (as thick as a bar).</summary>
        public static Rebar CreateStraight(Document document, Element host, XYZ start, XYZ end, XYZ normal, int count = 1, double spacing = 0, ElementId barTypeId = null)
        {
            var rebar = new Rebar { HostId = host?.Id ?? ElementId.InvalidElementId };
            rebar.Bars.Centerline.Add(Line.CreateBound(start, end));
            rebar.Normal = normal;
            rebar.NumberOfBarPositions = count;
            rebar.MaxSpacing = spacing;
            rebar.LayoutRule = count > 1 ? RebarLayoutRule.MaximumSpacing : RebarLayoutRule.Single;
            if (barTypeId != null) { rebar.TypeId = barTypeId; rebar.Bars.BarTypeId = barTypeId; }
            rebar.BoundingBox = rebar.Bars.BarsBox((document.GetElement(barTypeId) as RebarBarType)?.BarDiameter ?? 0.04);
            return document.AddNew(rebar);
        }
    }
}
