/*
 * Gathers, for one rebar, rebar-in-system or rebar-container item seen in a given view, the
 * geometry and classification facts that the dimensioning code reads before it places dimensions.
 * A constructor stores the source object and the view, then FillInfo reads the shape, normal,
 * spacing, system type, layout and driving curve, and classifies them against the view's up, right
 * and view directions. Those classifications then drive the Allow filters, the multi-line and
 * host-face queries, and the choice of which centre lines to sample. CalculateRebarPossition,
 * CalculateRebarDistancesToSides and CalculateOutlines are separate later steps: they fill
 * Position, the side distances and OverlapInfo, which stay at their defaults until those methods
 * are called.
 */
using System;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;

using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars;
using TelvaVia.Repository;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Utilities.EnumUtils;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    using WorkshopDrawings = TelvaVia.WorkshopDrawings;
    /// <summary>
    /// Exactly one of R, RIS or RbContainerItem is set by each constructor, and every getter tests
    /// them in that order to pick its source.
    /// </summary>
    public class RebarPredimensionInfo
    {
        // For Rebars
        private Rebar _r = null;
        public Autodesk.Revit.DB.XYZ RebarStartP = null;
        public Autodesk.Revit.DB.Line RebarDrivingCurveUnbound = null;
        public Autodesk.Revit.DB.Curve RebarDrivingCurve = null;
        public Autodesk.Revit.DB.XYZ RebarDrivingCurveVec = null;
        public DimensionSystem.HostedElements.Rebars.DirectionOfRebars RebarDrivingCurveDirection;
        public View V;
        public Autodesk.Revit.DB.Plane RebarPlaneWhereMainDrivingCurvesLies;
        public bool IsRebarAsSingleInView;
        public double RebarDistanceToSide1;
        public double RebarDistanceToSide2;
        private RebarShape _shape;
        /// <summary>
        /// FillInfo always overwrites this default, and writes 0 when the source's spacing can't be
        /// read.
        /// </summary>
        private double _maxSpacing = 0.5;
        /// <summary>
        /// Stays Diagonal unless FillInfo matches the plane normal to one of the view axes.
        /// </summary>
        public RebarPlanePossitionFromViewPerspective RebarPlanePossition = RebarPlanePossitionFromViewPerspective.Diagonal;
        private XYZ _normal;
        /// <summary>
        /// Together with TakeEveryOtherLine this sets how the bar's drawn lines are sampled: start
        /// at this index, then take every Nth line. FillInfo rewrites both values for the view
        /// detail level, for stirrups and for containers.
        /// </summary>
        public int StartTakingLinesFromIndex = 1;
        public int TakeEveryOtherLine = 3;

        // additions
        private RebarSystemType _rSystemType;
        private RebarLayoutRule _layoutRule;
        private RebarOverlapInfo _overlapInfo;

        public RebarOverlapInfo OverlapInfo { get => _overlapInfo; set => _overlapInfo = value; }
        public RebarLayoutRule Layout { get => _layoutRule; set => _layoutRule = value; }
        public RebarSystemType RSystemType { get => _rSystemType; set => _rSystemType = value; }
        public XYZ Normal { get => _normal; set => _normal = value; }
        public RebarShape Shape { get => _shape; set => _shape = value; }
        public double MaxSpacing { get => _maxSpacing; set => _maxSpacing = value; }
        
        /// <summary>
        /// Remains Undefined until CalculateRebarPossition is called with host planes.
        /// </summary>
        private WorkshopDrawings.TextNote.PositionType _position = WorkshopDrawings.TextNote.PositionType.Undefined;
        
        private Element _rebarOrRebarInSystem;
        private RebarInSystem _rIs;

        public RebarInSystem RIS { get => _rIs; set => _rIs = value; }
        public Element RebarOrRebarInSystem { get => _rebarOrRebarInSystem; set => _rebarOrRebarInSystem = value; }
        public Rebar R { get => _r; set => _r = value; }
        public PositionType Position { get => _position; set => _position = value; }
        
        // rebar in system
        private RebarContainerItem _rbContainerItem;

        public RebarContainerItem RbContainerItem { get => _rbContainerItem; set => _rbContainerItem = value; }

        public RebarPredimensionInfo(Rebar rebar, View v)
        { 
            this.R = rebar;
            this.RebarOrRebarInSystem = rebar;
            this.V = v;
            this.FillInfo();
        }
  
        public RebarPredimensionInfo(RebarInSystem ris, View v)
        {
            this.RIS = ris;
            this.RebarOrRebarInSystem = ris;
            this.V = v;
            this.FillInfo();
        }

        /// <summary>
        /// RebarOrRebarInSystem holds the container here, not the item, so the document lookups and
        /// the diameter parameter read in GetBarDiameter start from the container.
        /// </summary>
        public RebarPredimensionInfo(RebarContainer rc, RebarContainerItem rci, View v)
        {
            this.RbContainerItem = rci;
            this.RebarOrRebarInSystem = rc;
            this.V = v;
            this.FillInfo();
        }

        /// <summary>
        /// Order matters here: the shape must be read before GetRebarDrivingCurve, which branches
        /// on its style, and the driving curve before its vector. The direction and plane
        /// classifications then use that vector. A null Normal makes the unguarded CrossProduct
        /// call below throw out of this method.
        /// </summary>
        public void FillInfo()
        {
            this.Shape = GetShape();
            this.Normal = GetNormal();
            this.MaxSpacing = GetMaxSpacing();
            this.RSystemType = this.GetRebarSystemType();
            this.Layout = GetLayoutRule();
            this.RebarDrivingCurve = GetRebarDrivingCurve();
            this.RebarDrivingCurveVec = VectorUtils.GetVectorOfCurve(RebarDrivingCurve);
            // Diagonal is the fallback whenever no axis test below matches, in either sense of the
            // vector.
            this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Diagonal;
            // For straight bars the driving curve itself gives the direction. For a bar whose
            // curve runs along the view direction, the result is FromViewer, meaning it is seen
            // end-on.
            if (this.Shape.RebarStyle != RebarStyle.StirrupTie)
            {
                // define direction based on curve driving direction
                if (VectorUtils.IsVectorsEqualAnySide(this.RebarDrivingCurveVec, this.V.UpDirection))
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Vertical;
                }
                else if (VectorUtils.IsVectorsEqualAnySide(this.RebarDrivingCurveVec, this.V.RightDirection))
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Horizontal;
                }
                else if (VectorUtils.IsVectorsEqualAnySide(this.RebarDrivingCurveVec, this.V.ViewDirection))
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.FromViewer;
                }
            }
            // Stirrup
            else if (this.Shape.RebarStyle == RebarStyle.StirrupTie)
            {
                // define direction based on normal
                if (VectorUtils.IsVectorsEqualAnySide(this.Normal, this.V.UpDirection))
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Horizontal;
                }
                else if (VectorUtils.IsVectorsEqualAnySide(this.Normal, this.V.RightDirection))
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Vertical;
                }
            }
            // True when the bar's plane faces the viewer, so the whole bar outline is visible as
            // one shape.
            this.IsRebarAsSingleInView = VectorUtils.IsVectorsEqualAnySide(this.V.ViewDirection, this.Normal);
            // This normal is perpendicular to both the bar normal and the driving curve. For
            // example, a normal of (0,0,1) crossed with a curve vector of (1,0,0) gives (0,1,0),
            // and the plane position comes from whichever view axis that vector is parallel to.
            XYZ testPlaneNormal = this.Normal.CrossProduct(this.RebarDrivingCurveVec);
            // define plane posiiton based on normal
            if (this.Shape.RebarStyle != RebarStyle.StirrupTie)
            {
                if (VectorUtils.IsVectorsEqualAnySide(testPlaneNormal, this.V.ViewDirection))
                {
                    this.RebarPlanePossition = RebarPlanePossitionFromViewPerspective.FrontBack;
                }
                else if (VectorUtils.IsVectorsEqualAnySide(testPlaneNormal, this.V.UpDirection))
                {
                    this.RebarPlanePossition = RebarPlanePossitionFromViewPerspective.Horizontal;
                }
                else if (VectorUtils.IsVectorsEqualAnySide(testPlaneNormal, this.V.RightDirection))
                {
                    this.RebarPlanePossition = RebarPlanePossitionFromViewPerspective.Vertical;
                }
            }
            else
            {
                // A stirrup seen edge-on, with its normal along up or right, counts as FrontBack.
                // For other stirrup orientations the plane position stays Diagonal.
                if (this.IsRebarAsSingleInView is false)
                {
                    if (VectorUtils.IsVectorsEqualAnySide(this.Normal, this.V.UpDirection) ||
                        VectorUtils.IsVectorsEqualAnySide(this.Normal, this.V.RightDirection))
                    {
                        this.RebarPlanePossition = RebarPlanePossitionFromViewPerspective.FrontBack;
                    }
                }
                // A stirrup that faces the viewer is forced to Vertical, replacing the direction
                // chosen from its normal above.
                if (this.IsRebarAsSingleInView)
                {
                    this.RebarDrivingCurveDirection = DimensionSystem.HostedElements.Rebars.DirectionOfRebars.Vertical;
                }
            }
            // Coarse views sample every line but keep the default start index of 1, unless a later
            // rule also resets the start.
            if (this.V.DetailLevel == ViewDetailLevel.Coarse)
            {
                this.TakeEveryOtherLine = 1;
            }
            // Bars seen end-on take all lines from index 0.
            if (this.RebarDrivingCurveDirection == DimensionSystem.HostedElements.Rebars.DirectionOfRebars.FromViewer)
            {
                this.TakeEveryOtherLine = 1;
                this.StartTakingLinesFromIndex = 0;
            }
            // Stirrup rules run after the general ones and override them. For a stirrup whose
            // driving curve points at the viewer in a Medium view, the detail-level branch
            // restores 3 and 1, replacing the 1 and 0 set just before.
            if (this.Shape.RebarStyle == RebarStyle.StirrupTie)
            {
                if (VectorUtils.IsVectorsEqualAnySide(this.RebarDrivingCurveVec, this.V.ViewDirection))
                {
                    this.TakeEveryOtherLine = 1;
                    this.StartTakingLinesFromIndex = 0;
                }
                // overrides
                if (this.V.DetailLevel == ViewDetailLevel.Coarse)
                {
                    this.TakeEveryOtherLine = 1;
                    this.StartTakingLinesFromIndex = 0;
                }
                else if (this.V.DetailLevel == ViewDetailLevel.Medium)
                {
                    this.TakeEveryOtherLine = 3;
                    this.StartTakingLinesFromIndex = 1;
                }
                else if (this.V.DetailLevel == ViewDetailLevel.Fine)
                {
                    this.TakeEveryOtherLine = 4;
                    this.StartTakingLinesFromIndex = 1;
                }
            }
            // Container items always sample every line from index 0, whatever was decided above.
            if (this.RebarOrRebarInSystem is RebarContainer)
            {
                this.StartTakingLinesFromIndex = 0;
                this.TakeEveryOtherLine = 1;
            }
            // Built through the driving curve's start point with the normal computed above, so the
            // plane contains the driving curve.
            this.RebarPlaneWhereMainDrivingCurvesLies = PlaneUtils.NewPlane(testPlaneNormal, CurveUtils.GetEndPoint(this.RebarDrivingCurve, 0));
        }

        /// <summary>
        /// Returns 0 cast to RebarLayoutRule when no source is set or reading the rule throws.
        /// </summary>
        private RebarLayoutRule GetLayoutRule()
        {
            try
            {
                if (this.R != null) return this.R.LayoutRule;
                else if (this.RIS != null) return this.RIS.LayoutRule;
                else if (this.RbContainerItem != null) return this.RbContainerItem.LayoutRule;
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Only a rebar-in-system can be path or area reinforcement. Plain rebars, container items,
        /// a missing system element and any other category all give Rebar.
        /// </summary>
        private RebarSystemType GetRebarSystemType()
        {
            if (this.RIS != null)
            {
                // The owning system element is found through SystemId, and its category identifies
                // the system as path or area reinforcement.
                Element el = CollectorUtils.GetElement(this.RIS.Document, this.RIS.SystemId);
                if (el != null)
                {
                    if (el.Category != null)
                    {
                        // Path reinforcement
                        if (el.Category.Id.IntegerValue == (int)BuiltInCategory.OST_PathRein)
                        {
                            return RebarSystemType.RebarInSystemPath;
                        }
                        // Area reinforcement
                        else if (el.Category.Id.IntegerValue == (int)BuiltInCategory.OST_AreaRein)
                        {
                            return RebarSystemType.RebarInSystemArea;
                        }
                    }
                }
            }
            return RebarSystemType.Rebar;
        }

        private double GetMaxSpacing()
        {
            try
            {
                if (this.R != null) { return this.R.MaxSpacing; }
                else if (this.RIS != null) { return this.RIS.MaxSpacing; }
                else if (this.RbContainerItem != null) { return this.RbContainerItem.MaxSpacing; }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Plain rebars get their normal through RebarUtils, while the other two sources expose
        /// Normal directly. Any failure returns null.
        /// </summary>
        private XYZ GetNormal()
        {
            try
            {
                if (this.R != null) { return RebarUtils.GetRebarNormal(this.R); }
                else if (this.RIS != null) { return RIS.Normal; }
                else if (this.RbContainerItem != null) { return this.RbContainerItem.Normal; }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Each source resolves its shape id through the document. The result is null when the id
        /// does not point to a RebarShape, and the style checks in FillInfo then throw.
        /// </summary>
        private RebarShape GetShape()
        {
            if (this.R != null)
            {
                return CollectorUtils.GetElement(this.R.Document, RebarUtils.GetRebarShapeId(this.R)) as RebarShape;
            }
            else if (this.RIS != null)
            {
                return CollectorUtils.GetElement(RIS.Document, RIS.RebarShapeId) as RebarShape;
            }
            else if (this.RbContainerItem != null)
            {
                return CollectorUtils.GetElement(this.RebarOrRebarInSystem.Document, RbContainerItem.RebarShapeId) as RebarShape;
            }
            return null;
        }

        public void CalculateRebarPossition(ElementPlanes planes)
        {
            this.Position = GetRebarPosition(this, planes);
        }
        /// <summary>
        /// Only bars parallel to the view with a Horizontal or Vertical direction get side
        /// distances. Diagonal bars keep the previous values, which are 0 until this method has set
        /// them.
        /// </summary>
        public void CalculateRebarDistancesToSides(ElementPlanes planes)
        {
            try
            {
                if (IsParallelToView())
                {
                    if (this.RebarDrivingCurveDirection == DirectionOfRebars.Horizontal)
                    {
                        // Horizontal bars are measured to the left and right host planes. Each
                        // side takes the nearer of the two curve ends: ends 0.2 and 0.4 from the
                        // left plane give RebarDistanceToSide1 = 0.2.
                        XYZ point1 = CurveUtils.GetEndPoint(this.RebarDrivingCurve, 0);
                        XYZ point2 = CurveUtils.GetEndPoint(this.RebarDrivingCurve, 1);
                        double d1 = ProjectionUtils.PointProjectionOnPlane(planes.Left.Plane, point1).DistanceTo(point1);
                        double d2 = ProjectionUtils.PointProjectionOnPlane(planes.Left.Plane, point2).DistanceTo(point2);
                        double d3 = ProjectionUtils.PointProjectionOnPlane(planes.Right.Plane, point1).DistanceTo(point1);
                        double d4 = ProjectionUtils.PointProjectionOnPlane(planes.Right.Plane, point2).DistanceTo(point2);
                        this.RebarDistanceToSide1 = Math.Min(d1, d2);
                        this.RebarDistanceToSide2 = Math.Min(d3, d4);
                    }
                    else if (this.RebarDrivingCurveDirection == DirectionOfRebars.Vertical)
                    {
                        // Vertical bars use the bottom plane for side 1 and the top plane for side
                        // 2, in the same way.
                        XYZ point1 = CurveUtils.GetEndPoint(this.RebarDrivingCurve, 0);
                        XYZ point2 = CurveUtils.GetEndPoint(this.RebarDrivingCurve, 1);
                        double d1 = ProjectionUtils.PointProjectionOnPlane(planes.Bottom.Plane, point1).DistanceTo(point1);
                        double d2 = ProjectionUtils.PointProjectionOnPlane(planes.Bottom.Plane, point2).DistanceTo(point2);
                        double d3 = ProjectionUtils.PointProjectionOnPlane(planes.Top.Plane, point1).DistanceTo(point1);
                        double d4 = ProjectionUtils.PointProjectionOnPlane(planes.Top.Plane, point2).DistanceTo(point2);
                        this.RebarDistanceToSide1 = Math.Min(d1, d2);
                        this.RebarDistanceToSide2 = Math.Min(d3, d4);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Stirrups use their first straight centre-line segment. Other bars use their longest
        /// centre line. First throws when no curve qualifies, and FillInfo does not catch that.
        /// </summary>
        private Curve GetRebarDrivingCurve()
        {
            if (this.Shape.RebarStyle == RebarStyle.StirrupTie)
            {
                return RebarDimensionManager.GetRebarCenterLines(this).Where(x => x is Line).First();
            }
            else
            {
                return RebarDimensionManager.GetRebarCenterLines(this).OrderByDescending(x => x.ApproximateLength).First();
            }
        }

        /// <summary>
        /// The single-bar case is checked first, so a bar facing the viewer never reaches the
        /// parallel or perpendicular settings. An unmatched combination, such as a perpendicular
        /// bar with a FrontBack plane, returns false.
        /// </summary>
        public bool Allow(AllowRebars settings)
        {
            try
            {
                // Deal with Rebar class to single bar allow
                if (IsRebarAsSingleInView)
                {
                    // Parallel and perpendicular are complementary here, because IsParallelToView
                    // is true for every direction except FromViewer.
                    return settings.SingleBarInView.DistancesBetweenRebars;
                }
                else if (IsParallelToView())
                {
                    if (this.RebarDrivingCurveDirection == DirectionOfRebars.Horizontal)
                    {
                        return settings.ParallelToViewPlane.Horizontal;
                    }
                    else if (this.RebarDrivingCurveDirection == DirectionOfRebars.Vertical)
                    {
                        return settings.ParallelToViewPlane.Vertical;
                    }
                    else if (this.RebarDrivingCurveDirection == DirectionOfRebars.Diagonal)
                    {
                        return settings.ParallelToViewPlane.Diagonal;
                    }
                }
                else if (IsPerpendicularToView())
                {
                    if (this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Horizontal)
                    {
                        return settings.PerpendicularToViewPlane.Horizontal;
                    }
                    else if (this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Vertical)
                    {
                        return settings.PerpendicularToViewPlane.Vertical;
                    }
                    else if (this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Diagonal)
                    {
                        return settings.PerpendicularToViewPlane.Diagonal;
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, each branch accepts either of two
        /// direction-and-plane pairs. For width, that means a FrontBack plane with a Vertical
        /// direction, or a Horizontal plane with a FromViewer direction.
        /// </summary>
        public bool CanMeasureWithMultiLines(bool measureWidth)
        {
            if (measureWidth)
            {
                return this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.FrontBack &&
                        this.RebarDrivingCurveDirection == DirectionOfRebars.Vertical ||
                        this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Horizontal &&
                        this.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer;
            }
            else
            {
                return this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.FrontBack &&
                        this.RebarDrivingCurveDirection == DirectionOfRebars.Horizontal ||
                        this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Vertical &&
                        this.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer;
            }
        }
        /// <summary>
        /// For bar sets, both the parallel and the perpendicular branch read the
        /// ParallelBarSetsInView setting. Single bars choose the single, parallel or perpendicular
        /// setting in the same order as Allow.
        /// </summary>
        internal bool IsHostElementFacesNeeded(AllowRebars allowSettings, bool isBarSet = false)
        {
            try
            {
                if (isBarSet)
                {
                    if (IsParallelToView())
                    {
                        return allowSettings.ParallelBarSetsInView.IncludeHostElementFaces;
                    }
                    else if (IsPerpendicularToView())
                    {
                        return allowSettings.ParallelBarSetsInView.IncludeHostElementFaces;
                    }
                }
                else
                {
                    // Deal with Rebar class to single bar allow
                    if (IsRebarAsSingleInView)
                    {
                        return allowSettings.SingleBarInView.IncludeHostElementFaces;
                    }
                    else if (IsParallelToView())
                    {
                        return allowSettings.ParallelToViewPlane.IncludeHostElementFaces;
                    }
                    else if (IsPerpendicularToView())
                    {
                        return allowSettings.PerpendicularToViewPlane.IncludeHostElementFaces;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Perpendicular means the driving curve points along the view direction, that is, the bar
        /// is seen end-on.
        /// </summary>
        public bool IsPerpendicularToView()
        {
            try
            {
                return this.RebarDrivingCurveDirection == DimensionSystem.HostedElements.Rebars.DirectionOfRebars.FromViewer;
            }
            catch { }
            return false;
        }
        public bool IsParallelToView()
        {
            try
            {
                return this.RebarDrivingCurveDirection != DimensionSystem.HostedElements.Rebars.DirectionOfRebars.FromViewer;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Additional Functions
        /// </summary>
        /// <param name="rInfo"></param>
        /// <param name="planes"></param>
        /// <returns></returns>
        private static WorkshopDrawings.TextNote.PositionType GetRebarPosition(
            RebarPredimensionInfo rInfo, ElementPlanes planes) 
        {
            WorkshopDrawings.TextNote.PositionType returnP = WorkshopDrawings.TextNote.PositionType.Undefined;
            try
            {
                if (planes != null)
                {
                    // The midpoint of the longest centre line stands for the bar in the side
                    // tests. For stirrups this can be a different line from the driving curve.
                    XYZ rebarPoint = GetMidPointOfRebarMainLine(rInfo);
                    XYZ pointOnLeftPlane = ProjectionUtils.PointProjectionOnPlane(planes.Left.Plane, rebarPoint);
                    XYZ pointOnRightPlane = ProjectionUtils.PointProjectionOnPlane(planes.Right.Plane, rebarPoint);
                    XYZ pointOnTopPlane = ProjectionUtils.PointProjectionOnPlane(planes.Top.Plane, rebarPoint);
                    XYZ pointOnBottomPlane = ProjectionUtils.PointProjectionOnPlane(planes.Bottom.Plane, rebarPoint);
                    // Evaluate Rebar positions
                    // short circuit check
                    if (rInfo.IsParallelToView() && rInfo.IsHorizontal() &&
                        rInfo.Layout != RebarLayoutRule.Single)
                    {
                        // Each end of the driving curve is tested against the left and right
                        // planes separately, so a bar running the full width can get both Left and
                        // Right.
                        XYZ drivingCurveP1 = CurveUtils.GetEndPoint(rInfo.RebarDrivingCurve, 0);
                        XYZ drivingCurveP2 = CurveUtils.GetEndPoint(rInfo.RebarDrivingCurve, 1);
                        XYZ p1onLeftPlane = ProjectionUtils.PointProjectionOnPlane(planes.Left.Plane, drivingCurveP1);
                        XYZ p1onRightPlane = ProjectionUtils.PointProjectionOnPlane(planes.Right.Plane, drivingCurveP1);
                        XYZ p2onLeftPlane = ProjectionUtils.PointProjectionOnPlane(planes.Left.Plane, drivingCurveP2);
                        XYZ p2onRightPlane = ProjectionUtils.PointProjectionOnPlane(planes.Right.Plane, drivingCurveP2);
                        double dP1LeftPlane = drivingCurveP1.DistanceTo(p1onLeftPlane);
                        double dP1RightPlane = drivingCurveP1.DistanceTo(p1onRightPlane);
                        double dP2LeftPlane = drivingCurveP2.DistanceTo(p2onLeftPlane);
                        double dP2RightPlane = drivingCurveP2.DistanceTo(p2onRightPlane);
                        // MaxSpacing doubles as the tolerance: with 0.5, an end 0.3 from the left
                        // plane counts as touching it.
                        double tollerance = rInfo.MaxSpacing;
                        if (dP1LeftPlane <= tollerance)
                        {
                            returnP = WorkshopDrawings.TextNote.PositionType.Left;
                        }
                        // The first end's right-plane test assigns rather than combines, so if
                        // that end is within tolerance of both planes, the result is Right alone.
                        // The second end's tests then add flags.
                        if (dP1RightPlane <= tollerance)
                        {
                            returnP = WorkshopDrawings.TextNote.PositionType.Right;
                        }
                        if (dP2LeftPlane <= tollerance)
                        {
                            returnP |= WorkshopDrawings.TextNote.PositionType.Left;
                        }
                        if (dP2RightPlane <= tollerance)
                        {
                            returnP |= WorkshopDrawings.TextNote.PositionType.Right;
                        }
                        // If neither end touches a side plane, Middle replaces the result.
                        if (!returnP.Has(WorkshopDrawings.TextNote.PositionType.Left) && 
                            !returnP.Has(WorkshopDrawings.TextNote.PositionType.Right))
                        {
                            returnP = WorkshopDrawings.TextNote.PositionType.Middle;
                        }
                    }
                    else 
                    {
                        // Other bars take whichever side plane is nearer to the midpoint. A tie
                        // goes to Right.
                        if (rebarPoint.DistanceTo(pointOnLeftPlane) < rebarPoint.DistanceTo(pointOnRightPlane))
                        {
                            returnP |= WorkshopDrawings.TextNote.PositionType.Left;
                        }
                        else
                        {
                            returnP |= WorkshopDrawings.TextNote.PositionType.Right;
                        }
                    }
                    // Every bar also gets Top or Bottom from the nearer plane. A tie goes to
                    // Bottom.
                    if (rebarPoint.DistanceTo(pointOnTopPlane) < rebarPoint.DistanceTo(pointOnBottomPlane))
                    {
                        returnP |= WorkshopDrawings.TextNote.PositionType.Top;
                    }
                    else
                    {
                        returnP |= WorkshopDrawings.TextNote.PositionType.Bottom;
                    }
                }
            }
            catch { }
            return returnP;
        }
        /// <summary>
        /// Counts as horizontal when the bar is seen end-on in a horizontal plane, or when its
        /// driving curve is horizontal in the view.
        /// </summary>
        private bool IsHorizontal()
        {
            try
            {
                if (this.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer &&
                        this.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Horizontal)
                {
                    return true;
                }
                else if (this.RebarDrivingCurveDirection == DirectionOfRebars.Horizontal)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Returns null if the centre lines can't be read or there are none.
        /// </summary>
        private static XYZ GetMidPointOfRebarMainLine(RebarPredimensionInfo rInfo)
        {
            try
            {
                return CurveUtils.GetMiddlePointOfCurve(
                                RebarDimensionManager.GetRebarCenterLines(rInfo).OrderByDescending(x => x.ApproximateLength).First());
            }
            catch { }
            return null;
        }

        /// <summary>
        /// System type is checked before shape style, so area and path bars follow their own
        /// filters whatever their shape. Other styles, or a null shape, let the bar through.
        /// </summary>
        internal bool Allow(RebarTypeFilter rebarTypeFilter)
        {
            try
            {
                if (this.RSystemType == RebarSystemType.RebarInSystemArea)
                {
                    return rebarTypeFilter.StructuralAreaReinforcement;
                }
                else if (this.RSystemType == RebarSystemType.RebarInSystemPath)
                {
                    return rebarTypeFilter.StructuralPathReinforcement;
                }
                else if (this.Shape.RebarStyle == RebarStyle.Standard)
                {
                    return rebarTypeFilter.StructuralRebarStandart;
                }
                else if (this.Shape.RebarStyle == RebarStyle.StirrupTie)
                {
                    return rebarTypeFilter.StructuralRebarStirrupTie;
                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// The path is null when it is not a straight Line or when the read throws.
        /// </summary>
        internal Autodesk.Revit.DB.Line GetDistributionPath()
        {
            try
            {
                if (this.R != null)
                {
                    return RebarUtils.GetRebarDistributionPath(this.R) as Line;
                }
                else if (this.RIS != null)
                {
                    return RebarUtils.GetRebarDistributionPath(this.RIS) as Line;
                }
                else if (this.RbContainerItem != null)
                {
                    return RebarUtils.GetRebarDistributionPath(this.RbContainerItem) as Line;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Each call replaces OverlapInfo with a new object, so any earlier overlap data is
        /// dropped.
        /// </summary>
        public void CalculateOutlines()
        {
            try
            {
                this.OverlapInfo = new RebarOverlapInfo();
                this.OverlapInfo.OutlineBox = RebarDimensionManager.GetRebarOutline(this);
            }
            catch { }
        }
        public double GetBarDiameter()
        {
            try
            {
                // The diameter parameter is read from the element first. Container items fall back
                // to their bar type's parameter, and 0.001 is returned if both reads fail.
                double? val = this.RebarOrRebarInSystem.GetParameterValueAsDoubleNullable(BuiltInParameter.REBAR_BAR_DIAMETER);
                if (val.HasValue) { return val.Value; }
                else
                {
                    if (this.RbContainerItem != null)
                    {
                        Element typeOfRCI = CollectorUtils.GetElement(this.RebarOrRebarInSystem.Document, RbContainerItem.BarTypeId);
                        if (typeOfRCI != null)
                        {
                            val = typeOfRCI.GetParameterValueAsDoubleNullable(BuiltInParameter.REBAR_BAR_DIAMETER);
                            if (val.HasValue) { return val.Value; }
                        }
                    }
                }
            }
            catch { }
            return 0.001;
        }

        /// <summary>
        /// Relies on CalculateRebarDistancesToSides having run first. Side 0 tests
        /// RebarDistanceToSide1, and any other value tests RebarDistanceToSide2. With the limit
        /// off, or for perpendicular or diagonal bars, the result is true.
        /// </summary>
        internal bool Allow(RebarPossitioningSettings rebarPossitioningSettings, int side)
        {
            try
            {
                if (rebarPossitioningSettings.UseMaxDistance && IsParallelToView())
                {
                    // Rebar driving curve parallel to X
                    if (RebarDrivingCurveDirection == DirectionOfRebars.Horizontal)
                    {
                        // Horizontal bars are checked against the horizontal maximum. For example,
                        // a distance of 0.2 passes a limit of 0.3.
                        if (side == 0) { return this.RebarDistanceToSide1 <= rebarPossitioningSettings.MaximumHorizontalDistanceToHostElementFaces; }
                        else { return this.RebarDistanceToSide2 <= rebarPossitioningSettings.MaximumHorizontalDistanceToHostElementFaces; }
                    }
                    // Rebar driving curve parallel to Y
                    else if (this.RebarDrivingCurveDirection == DirectionOfRebars.Vertical)
                    {
                        if (side == 0) { return this.RebarDistanceToSide1 <= rebarPossitioningSettings.MaximumVerticalDistanceToHostElementFaces; }
                        else { return this.RebarDistanceToSide2 <= rebarPossitioningSettings.MaximumVerticalDistanceToHostElementFaces; }

                    }
                }
            }
            catch { }
            return true;
        }

    }
}
