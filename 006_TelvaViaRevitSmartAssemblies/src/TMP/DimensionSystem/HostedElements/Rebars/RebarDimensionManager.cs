/*
 * Creates Revit dimensions for the reinforcement visible in one view, and length text notes for
 * bars whose bends are not right angles. DimensionRebars wraps each visible free bar, bar in
 * system and container item in a RebarPredimensionInfo and drops those the AllowRebars settings
 * reject. It sends plane groups to DimensionAllignedRebars and single bars to DimenionRebar. Those
 * paths read the bar's view geometry, pick lines to measure, may append host face references, and
 * place each dimension on a frame line or on a line offset from the bar. Results land in the width
 * or height DimensionsPair and in CreatedTextNotes; elements are created and deleted, so an open
 * transaction is needed.
 */
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingDimensioning;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.Rebars;
using TelvaVia.Revit.UnitUtilities;
using TelvaVia.Utilities;
using TelvaVia.WorkshopDrawings.TextNote;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars
{
    /// <summary>
    /// Each instance carries one view's frame lines, plane data and settings. After construction
    /// every field is only read, except CreatedTextNotes, which grows with each text note placed,
    /// so reusing an instance for several runs keeps the earlier notes in that list.
    /// </summary>
    public class RebarDimensionManager
    {
        /// <summary>
        /// Host face references appended to width dimensions by AddHostElementFaces. The
        /// constructor replaces this initial list with the caller's list, which may be null and is
        /// then skipped.
        /// </summary>
        private List<FaceAndReference> priorityLeftRight = new List<FaceAndReference>();
        /// <summary>
        /// Host face references appended to height dimensions, handled the same way as
        /// priorityLeftRight.
        /// </summary>
        private List<FaceAndReference> priorityTopBottom = new List<FaceAndReference>();
        /// <summary>
        /// The four frame lines replace the offset dimension line when a bar's Position carries the
        /// matching side and the line is not null. Top and bottom serve width dimensions, left and
        /// right serve height dimensions.
        /// </summary>
        private Line topLine;
        private Line bottomLine;
        private Line leftLine;
        private Line rightLine;
        /// <summary>
        /// Passed to every RebarPredimensionInfo so it can work out its position and its distances
        /// to the sides. These drive the Position flags that decide on which side a dimension is
        /// filed.
        /// </summary>
        private ElementPlanes planes;
        /// <summary>
        /// Decides which bar categories and types are dimensioned and which parallel and
        /// perpendicular passes run. It also holds the positioning rule for plane groups and the
        /// distance factor for single bars.
        /// </summary>
        private AllowRebars allowSettings;
        /// <summary>
        /// When null, NewDimension is called without a type, so the document's default dimension
        /// type is used.
        /// </summary>
        private DimensionType dimType;
        /// <summary>
        /// Text notes placed for bars with bends that are not right angles. The caller reads this
        /// list after DimensionRebars, and nothing here removes entries.
        /// </summary>
        public List<Element> CreatedTextNotes = new List<Element>();
        /// <summary>
        /// Read only by the text note path, which takes the text note type and the distance factor
        /// from it.
        /// </summary>
        private SmartAssembliesSettingsVM _settings;

        /// <summary>
        /// Stores the arguments as given. The lists are kept by reference, so later changes the
        /// caller makes to them are seen here.
        /// </summary>
        public RebarDimensionManager(Line topLine, Line bottomLine, Line leftLine, Line rightLine, ElementPlanes planes, AllowRebars allowSettings, List<FaceAndReference> priorityLeftRight, List<FaceAndReference> priorityTopBottom, DimensionType dt, SmartAssembliesSettingsVM settings)
        {
            _settings = settings;
            this.dimType = dt;
            this.topLine = topLine;
            this.bottomLine = bottomLine;
            this.leftLine = leftLine;
            this.rightLine = rightLine;
            this.planes = planes;
            this.allowSettings = allowSettings;
            this.priorityLeftRight = priorityLeftRight;
            this.priorityTopBottom = priorityTopBottom;
        }

        /// <summary>
        /// Entry point. width receives dimensions measured along the view's right direction and
        /// height receives those measured along its up direction, each split into top-or-left and
        /// bottom-or-right lists.
        /// </summary>
        public void DimensionRebars(List<RebarContainer> rebarContainers, List<Rebar> rbs, List<RebarInSystem> rebarsInSystem, View v, out DimensionsPair width, out DimensionsPair height)
        {
            // Filtering runs before the try block, so the three input lists must not be null.
            // Items whose category is hidden in v are dropped here.
            var rebars = rbs.FindAll(x => x != null && x.Category != null && x.Category.get_Visible(v));
            var rebarsInAssembly = rebarsInSystem.FindAll(x => x != null && x.Category != null && x.Category.get_Visible(v));
            var rebarContainersViewFiltered = rebarContainers.FindAll(x => x != null && x.Category != null && x.Category.get_Visible(v));

            // The out pairs are assigned before any work, so the caller always gets two pair
            // objects, even when a later exception is swallowed and the pairs stay partly filled.
            width = new DimensionsPair();
            height = new DimensionsPair();
            try
            {
                if (v != null)
                {
                    // Nothing is created unless at least one of the three filtered lists has an
                    // item.
                    if ((rebars != null && rebars.Count > 0) || (rebarsInAssembly != null && rebarsInAssembly.Count > 0) || (rebarContainersViewFiltered != null && rebarContainersViewFiltered.Count > 0))
                    {
                        List<RebarPredimensionInfo> allRebarsPredimensioned = new List<RebarPredimensionInfo>();
                        // Regeneration comes before any geometry is read, so positions and
                        // geometry reflect pending model changes.
                        DocumentRefreshUtils.RegenerateDocument(v.Document);
                        // Every source gets the same two calls in the same order,
                        // CalculateRebarPossition before CalculateRebarDistancesToSides, both with
                        // the shared planes.
                        foreach (var rebarInSet in rebars)
                        {
                            RebarPredimensionInfo rInfo = new RebarPredimensionInfo(rebarInSet, v);
                            rInfo.CalculateRebarPossition(planes);
                            rInfo.CalculateRebarDistancesToSides(planes);
                            allRebarsPredimensioned.Add(rInfo);
                        }
                        foreach (var rebarInAssembly in rebarsInAssembly)
                        {
                            RebarPredimensionInfo rInfo = new RebarPredimensionInfo(rebarInAssembly, v);
                            rInfo.CalculateRebarPossition(planes);
                            rInfo.CalculateRebarDistancesToSides(planes);
                            allRebarsPredimensioned.Add(rInfo);
                        }

                        // A container contributes one info per item, so a container with three
                        // items yields three entries that share the container element.
                        foreach (var rbContainer in rebarContainersViewFiltered)
                        {
                            foreach (RebarContainerItem rItm in rbContainer)
                            {
                                RebarPredimensionInfo rInfo = new RebarPredimensionInfo(rbContainer, rItm, v);
                                rInfo.CalculateRebarPossition(planes);
                                rInfo.CalculateRebarDistancesToSides(planes);
                                allRebarsPredimensioned.Add(rInfo);
                            }
                        }
                        // Bars whose category or type is not enabled for dimensioning are removed
                        // before any grouping, so every later pass sees only allowed bars.
                        allRebarsPredimensioned.RemoveAll(x => !x.Allow(allowSettings.DimensionReinforcementCategoriesAndTypes));
                        // True for bars that can be measured with several lines in the given
                        // direction and are not shown as a single bar. measureWidth true means
                        // measuring along the view's right direction.
                        Func<RebarPredimensionInfo, bool, bool> filter = (RebarPredimensionInfo x, bool measureWidth) =>
                        {
                            return x.CanMeasureWithMultiLines(measureWidth) && !x.IsRebarAsSingleInView;
                        };

                        List<List<RebarPredimensionInfo>> verticalOverlaped = new List<List<RebarPredimensionInfo>>();
                        List<List<RebarPredimensionInfo>> horizontalOverlaped = new List<List<RebarPredimensionInfo>>();
                        // Bar sets seen end-on whose plane is horizontal in the view go to the
                        // ParallelBarSetsInView.Vertical pass on the right line. The
                        // vertical-plane list on the next line goes to the Horizontal pass on the
                        // top line.
                        var verticalWithNumberSpacingB = allRebarsPredimensioned.Where(x => filter(x, true) && x.IsPerpendicularToView() && x.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Horizontal).ToList();
                        var verticalWithNumberSpacingU = allRebarsPredimensioned.Where(x => filter(x, false) && x.IsPerpendicularToView() && x.RebarPlanePossition == RebarPlanePossitionFromViewPerspective.Vertical).ToList();

                        List<RebarPredimensionInfo> verticalWithNumberSpacingBS_VP = new List<RebarPredimensionInfo>();
                        List<RebarPredimensionInfo> verticalWithNumberSpacingBU_VP = new List<RebarPredimensionInfo>();

                        allRebarsPredimensioned.Where(x => x.IsParallelToView()).ToList();

                        // True makes DimensionAllignedRebars split each list into same-plane
                        // groups and pass isBarSet false to CreateDimensionNotSingle.
                        bool dimCenterDepended = true;
                        // Bars whose driving curve runs horizontally in the view are measured
                        // along the up direction, with one dimension per side for each plane
                        // group.
                        if (allowSettings.ParallelToViewPlane.Horizontal)
                        {
                            var horizontalInSamePlane = allRebarsPredimensioned.Where(x => filter(x, false) && x.RebarDrivingCurveDirection == DirectionOfRebars.Horizontal).ToList();
                            // Outlines are calculated on every bar before the overlap pass, which
                            // reads each bar's OverlapInfo.
                            horizontalInSamePlane.ForEach(x => x.CalculateOutlines());
                            foreach (var HSamePlane in GroupRebarsBySamePlane(v, horizontalInSamePlane, true))
                            {
                                // Bops places dimensions on both sides. For horizontal bars Tps
                                // keeps only the left side and Bdps only the right side. Allow
                                // with index 0 or 1 picks the bars allowed on that side.
                                if (allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bops || allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Tps)
                                {
                                    // The sort direction is negated for the right side, so the
                                    // overlap pass scans the group from opposite ends for the two
                                    // sides.
                                    var hOverlaped = GetOverlapingByControllingLine2(v, HSamePlane.FindAll(x => x.Allow(allowSettings.CommonDimensioningInView, 0)), v.RightDirection, v.UpDirection);
                                    // The lists are recorded so that the later single-bar pass can
                                    // skip bars already measured in a group.
                                    horizontalOverlaped.Add(hOverlaped);
                                    DimensionAllignedRebars(v, leftLine, height, allRebarsPredimensioned, hOverlaped, PositionType.Left, false, dimCenterDepended);
                                }

                                if (allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bops || allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bdps)
                                {
                                    var hOverlaped1 = GetOverlapingByControllingLine2(v, HSamePlane.FindAll(x => x.Allow(allowSettings.CommonDimensioningInView, 1)), v.RightDirection.Negate(), v.UpDirection);

                                    horizontalOverlaped.Add(hOverlaped1);
                                    DimensionAllignedRebars(v, rightLine, height, allRebarsPredimensioned, hOverlaped1, PositionType.Right, false, dimCenterDepended);
                                }
                            }
                        }

                        // Bars with vertical driving curves are measured along the right
                        // direction. Here Bdps keeps the bottom side and Tps the top side, which
                        // is the reverse pairing of the horizontal case.
                        if (allowSettings.ParallelToViewPlane.Vertical)
                        {
                            var verticalInSamePlane = allRebarsPredimensioned.Where(x => filter(x, true) && x.RebarDrivingCurveDirection == DirectionOfRebars.Vertical).ToList();
                            verticalInSamePlane.ForEach(x => x.CalculateOutlines());
                            foreach (var USamePlane in GroupRebarsBySamePlane(v, verticalInSamePlane, true))
                            {
                                if (allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bops || allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bdps)
                                {
                                    var vOverlaped = GetOverlapingByControllingLine2(v, USamePlane.FindAll(x => x.Allow(allowSettings.CommonDimensioningInView, 0)), v.UpDirection, v.RightDirection);
                                    verticalOverlaped.Add(vOverlaped);
                                    DimensionAllignedRebars(v, bottomLine, width, allRebarsPredimensioned, vOverlaped, PositionType.Bottom, true, dimCenterDepended);
                                }

                                if (allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Bops || allowSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.Tps)
                                {
                                    var vOverlaped1 = GetOverlapingByControllingLine2(v, USamePlane.FindAll(x => x.Allow(allowSettings.CommonDimensioningInView, 1)), v.UpDirection.Negate(), v.RightDirection);

                                    verticalOverlaped.Add(vOverlaped1);
                                    DimensionAllignedRebars(v, topLine, width, allRebarsPredimensioned, vOverlaped1, PositionType.Top, true, dimCenterDepended);
                                }
                            }
                        }
                        // Bars running toward the viewer are split by the Bottom and Top flags of
                        // their Position and measured on the bottom and top lines. A bar flagged
                        // with both sides goes into both lists.
                        if (allowSettings.PerpendicularToViewPlane.Vertical)
                        {
                            var verticalNotInSamePlane = allRebarsPredimensioned.Where(x => filter(x, true) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(x.Position, PositionType.Bottom) && x.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer).ToList();
                            verticalOverlaped.Add(verticalNotInSamePlane);
                            DimensionAllignedRebars(v, bottomLine, width, allRebarsPredimensioned, verticalNotInSamePlane, PositionType.Undefined, true, true);

                            {
                                var verticalNotInSamePlane1 = allRebarsPredimensioned.Where(x => filter(x, true) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(x.Position, PositionType.Top) && x.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer).ToList();
                                verticalOverlaped.Add(verticalNotInSamePlane1);
                                DimensionAllignedRebars(v, topLine, width, allRebarsPredimensioned, verticalNotInSamePlane1, PositionType.Undefined, true, true);
                            }
                        }
                        // Same as the previous block, using the Left and Right flags, measured
                        // along the up direction on the left and right lines.
                        if (allowSettings.PerpendicularToViewPlane.Horizontal)
                        {
                            var horizontalNotInSamePlane = allRebarsPredimensioned.Where(x => filter(x, false) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(x.Position, PositionType.Left) && x.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer).ToList();
                            horizontalOverlaped.Add(horizontalNotInSamePlane);
                            DimensionAllignedRebars(v, leftLine, height, allRebarsPredimensioned, horizontalNotInSamePlane, PositionType.Undefined, false, true);

                            {
                                var horizontalNotInSamePlane1 = allRebarsPredimensioned.Where(x => filter(x, false) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(x.Position, PositionType.Right) && x.RebarDrivingCurveDirection == DirectionOfRebars.FromViewer).ToList();
                                horizontalOverlaped.Add(horizontalNotInSamePlane1);
                                DimensionAllignedRebars(v, rightLine, height, allRebarsPredimensioned, horizontalNotInSamePlane1, PositionType.Undefined, false, true);
                            }
                        }

                        // False makes each list a single dimension with no plane grouping and
                        // marks it as a bar set, which changes how CreateDimensionNotSingle files
                        // it.
                        bool checkForSamePlaneT = false;
                        if (allowSettings.ParallelBarSetsInView.Vertical)
                        {
                            DimensionAllignedRebars(v, rightLine, height, allRebarsPredimensioned, verticalWithNumberSpacingB, PositionType.Undefined, false, checkForSamePlaneT);
                            DimensionAllignedRebars(v, rightLine, height, allRebarsPredimensioned, verticalWithNumberSpacingBS_VP, PositionType.Undefined, false, checkForSamePlaneT);
                        }
                        if (allowSettings.ParallelBarSetsInView.Horizontal)
                        {
                            DimensionAllignedRebars(v, topLine, width, allRebarsPredimensioned, verticalWithNumberSpacingU, PositionType.Undefined, true, checkForSamePlaneT);
                            DimensionAllignedRebars(v, topLine, width, allRebarsPredimensioned, verticalWithNumberSpacingBU_VP, PositionType.Undefined, true, checkForSamePlaneT);
                        }

                        // Bars shown as a single bar are dimensioned one at a time. Membership in
                        // any vertical or horizontal group list, matched by element Id, tells
                        // which directions were already covered.
                        foreach (var rInfo in allRebarsPredimensioned.FindAll(x => x.IsRebarAsSingleInView))
                        {
                            bool takenSingleBar = false;
                            bool takenInOwnMeasure = false;

                            if (verticalOverlaped.Any(x => x.Any(y => y.RebarOrRebarInSystem.Id == rInfo.RebarOrRebarInSystem.Id)))
                            {
                                takenSingleBar = true;
                            }
                            if (horizontalOverlaped.Any(x => x.Any(y => y.RebarOrRebarInSystem.Id == rInfo.RebarOrRebarInSystem.Id)))
                            {
                                takenInOwnMeasure = true;
                            }

                            // The height dimension, with measureWidth false, is made only if the
                            // bar is in no horizontal group list.
                            if (!takenInOwnMeasure)
                            {
                                DimenionRebar(rInfo, priorityLeftRight, ref height, ref width, false);
                            }

                            if (!rInfo.IsRebarAsSingleInView)
                            {
                                if (!takenSingleBar)
                                {
                                    DimenionRebar(rInfo, priorityLeftRight, ref width, ref height, true);
                                }
                            }
                        }

                        // Each list is reversed, so callers read the dimensions in reverse order
                        // of creation.
                        width.BottomOrRightDimensions.Reverse();
                        width.TopOrLeftDimensions.Reverse();
                        height.BottomOrRightDimensions.Reverse();
                        height.TopOrLeftDimensions.Reverse();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sorts the list in place along sortDirection and projects each bar's
        /// LineRepresentingForPriority onto an unbounded line through the origin along
        /// controlDirection, keeping a running interval from p1 to p2. The first bar seeds the
        /// interval, with its ends ordered by pVComparer. A later bar is kept when the vector from
        /// an interval end to one of its projected ends, or the reverse, is almost equal to
        /// controlDirection; that interval end then moves to the bar's point.
        /// </summary>
        private static List<RebarPredimensionInfo> GetOverlapingByControllingLine(View v, List<RebarPredimensionInfo> horizontalInSamePlane, XYZ sortDirection, XYZ controlDirection)
        {
            Line controlLine = LineUtils.NewLineUnbound(XYZ.Zero, controlDirection);
            XYZ p1 = null;
            XYZ p2 = null;

            List<RebarPredimensionInfo> ol = new List<RebarPredimensionInfo>();
            RebarPredimensionInfoByRepresentingLineDirectionComparer hComparer = new RebarPredimensionInfoByRepresentingLineDirectionComparer(sortDirection, v.Document);
            XYZ_ByDirectionComparer pVComparer = new XYZ_ByDirectionComparer(controlDirection);

            horizontalInSamePlane.Sort(hComparer);

            foreach (var item in horizontalInSamePlane)
            {
                bool add = false;
                if (p1 == null)
                {
                    p1 = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(0));
                    p2 = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(1));
                    if (pVComparer.Compare(p1, p2) == 1)
                    {
                        XYZ _t = p1;
                        p1 = p2;
                        p2 = _t;
                    }

                    add = true;
                }
                else
                {
                    XYZ _p1 = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(0));
                    XYZ _p2 = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(1));
                    if (p2.GetVector(_p1).IsAlmostEqualTo(controlDirection))
                    {
                        p2 = _p1;
                        add = true;
                    }
                    if (p2.GetVector(_p2).IsAlmostEqualTo(controlDirection))
                    {
                        p2 = _p2;
                        add = true;
                    }

                    if (_p1.GetVector(p1).IsAlmostEqualTo(controlDirection))
                    {
                        p1 = _p1;
                        add = true;
                    }
                    if (_p2.GetVector(p1).IsAlmostEqualTo(controlDirection))
                    {
                        p1 = _p2;
                        add = true;
                    }
                }
                if (add)
                {
                    ol.Add(item);
                }
            }
            return ol;
        }

        /// <summary>
        /// Sorts the list in place and returns the bars whose projected extent along
        /// controlDirection is not already covered by earlier bars. Each bar's priority line is
        /// projected onto an unbounded control line to give segment l. l is then trimmed or dropped
        /// against every segment accepted so far, and the bar is kept when what remains passes the
        /// length rule. Any exception ends the pass and returns the bars kept up to then.
        /// </summary>
        private static List<RebarPredimensionInfo> GetOverlapingByControllingLine2(View v, List<RebarPredimensionInfo> horizontalInSamePlane, XYZ sortDirection, XYZ controlDirection)
        {
            List<RebarPredimensionInfo> overlaped = new List<RebarPredimensionInfo>();
            try
            {
                Line controlLine = LineUtils.NewLineUnbound(XYZ.Zero, controlDirection);
                RebarPredimensionInfoByRepresentingLineDirectionComparer hComparer = new RebarPredimensionInfoByRepresentingLineDirectionComparer(sortDirection, v.Document);
                XYZ_ByDirectionComparer pVComparer = new XYZ_ByDirectionComparer(controlDirection);

                horizontalInSamePlane.Sort(hComparer);

                // Used both as the minimum remaining length for a bar set and as the end point
                // distance at which a Superset result drops the bar.
                double tolerance = 0.25;

                // Segments accepted so far. Each one is the trimmed part of a kept bar, not the
                // bar's full extent.
                List<Line> ol = new List<Line>();
                foreach (var item in horizontalInSamePlane)
                {
                    bool add = false;
                    XYZ p = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(0));
                    XYZ _p2 = ProjectionUtils.GetPointProjected(controlLine, item.OverlapInfo.LineRepresentingForPriority.GetEndPoint(1));
                    // The ends are swapped so that p never compares after _p2 along
                    // controlDirection; the trimming below relies on this order.
                    if (pVComparer.Compare(p, _p2) == 1)
                    {
                        XYZ _t = p;
                        p = _p2;
                        _p2 = _t;
                    }
                    // A null line, such as one from two coincident projected ends, skips the bar
                    // without adding it.
                    Line l = LineUtils.NewLineBound(p, _p2);
                    if (l != null)
                    {
                        // The first bar that yields a valid segment is always kept.
                        if (ol.Count == 0)
                        {
                            ol.Add(l);
                            add = true;
                        }
                        else
                        {
                            foreach (Line line in ol)
                            {
                                if (l != null)
                                {
                                    // The Intersect result against each accepted segment decides
                                    // whether l is trimmed, kept or dropped. A drop breaks out of
                                    // the loop, and the bar is not kept.
                                    SetComparisonResult r = l.Intersect(line);
                                    if (r == SetComparisonResult.Overlap)
                                    {
                                        // Example: with l from 1 to 3 and an accepted segment from
                                        // 0 to 2 on the control axis, _p1 lands at 0 or at l's
                                        // start and p_2 at 2. Either way l becomes 2 to 3, and its
                                        // length 1 passes the 0.25 test. The trimmed l is what
                                        // later segments are tested against.
                                        XYZ _p1 = ProjectionUtils.GetPointProjected(l, line.GetEndPoint(0));
                                        XYZ p_2 = ProjectionUtils.GetPointProjected(l, line.GetEndPoint(1));
                                        p = l.GetEndPoint(0);
                                        _p2 = l.GetEndPoint(1);

                                        if (_p1.IsAlmostEqualTo(p) || _p1.IsAlmostEqualTo(_p2))
                                        {
                                            l = LineUtils.NewLineBound(p_2, _p2);
                                        }
                                        else if (pVComparer.Compare(_p1, p) == 1)
                                        {
                                            l = LineUtils.NewLineBound(p, _p1);

                                        }
                                        else
                                        {
                                            l = LineUtils.NewLineBound(p_2, _p2);

                                        }
                                    }
                                    else if (r == SetComparisonResult.Disjoint)
                                    {

                                    }
                                    else if (r == SetComparisonResult.Equal)
                                    {
                                        // A degenerate accepted segment whose two ends both sit at
                                        // l's start drops the bar.
                                        if (line.GetEndPoint(0).IsAlmostEqualTo(p) && line.GetEndPoint(1).IsAlmostEqualTo(p))
                                        {
                                            l = null;
                                            break;
                                        }
                                        p = l.GetEndPoint(0);
                                        _p2 = l.GetEndPoint(1);

                                        // l lying strictly inside the accepted segment drops the
                                        // bar, and l enclosing it on both sides is kept whole. Any
                                        // other arrangement is trimmed as in the Overlap case.
                                        if (pVComparer.Compare(p, line.GetEndPoint(0)) == 1 && pVComparer.Compare(_p2, line.GetEndPoint(1)) == -1)
                                        {
                                            l = null;
                                            break;
                                        }
                                        else if (!(pVComparer.Compare(p, line.GetEndPoint(0)) == -1 && pVComparer.Compare(_p2, line.GetEndPoint(1)) == 1))
                                        {
                                            XYZ _p1 = ProjectionUtils.GetPointProjected(l, line.GetEndPoint(0));
                                            XYZ p_2 = ProjectionUtils.GetPointProjected(l, line.GetEndPoint(1));

                                            if (_p1.IsAlmostEqualTo(p) || _p1.IsAlmostEqualTo(_p2))
                                            {
                                                l = LineUtils.NewLineBound(p_2, _p2);
                                            }
                                            else if (pVComparer.Compare(_p1, p) == 1)
                                            {
                                                l = LineUtils.NewLineBound(p, _p1);

                                            }
                                            else
                                            {
                                                l = LineUtils.NewLineBound(p_2, _p2);

                                            }
                                        }

                                    }
                                    else if (r == SetComparisonResult.Superset)
                                    {

                                        // A Superset result drops the bar only when the accepted
                                        // segment starts within tolerance of l's start or ends
                                        // within tolerance of l's end. Otherwise l is kept
                                        // unchanged.
                                        if (line.GetEndPoint(0).DistanceTo(p) <= tolerance || line.GetEndPoint(1).DistanceTo(_p2) <= tolerance)
                                        {
                                            l = null;
                                            break;
                                        }
                                    }
                                    else if (r == SetComparisonResult.Subset)
                                    {
                                        // A Subset result always drops the bar.
                                        l = null;
                                        break;
                                    }
                                }
                            }
                            if (l != null)
                            {
                                // A set layout must keep at least tolerance of new length. Single
                                // layouts and bars with a zero-length distribution path are kept
                                // whenever l survived. Example: a set whose trimmed l is 0.1 long
                                // is dropped, while a single bar with the same l is kept.
                                if (l.Length >= tolerance && item.Layout != RebarLayoutRule.Single || (item.Layout == RebarLayoutRule.Single || TelvaVia.Utilities.DoubleUtilities.IsDoublesEqual(item.GetDistributionPath().Length, 0d)))
                                {
                                    ol.Add(l);
                                    add = true;
                                }
                            }
                        }
                    }
                    if (add)
                    {
                        overlaped.Add(item);
                    }
                }
            }
            catch { }
            return overlaped;
        }

        /// <summary>
        /// True when the outlines intersect within tolerance or either one contains the other, so
        /// touching boxes and nested boxes both count.
        /// </summary>
        public bool IsoutlinesIntersectingInAnyWay(Outline o1, Outline o2, double tolerance)
        {
            if (o1.Intersects(o2, tolerance) || o1.ContainsOtherOutline(o2, tolerance) || o2.ContainsOtherOutline(o1, tolerance))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the box a bar set covers and stores it, together with a priority line, in
        /// rInfo.OverlapInfo. p1 and p2 are the driving curve ends, and p4 and p3 are those ends
        /// shifted by the whole distribution path. Unless the set reaches the top face, the start
        /// side is pulled in by MaxSpacing; unless it reaches the bottom face, the far side is.
        /// Returns null when there is no distribution path or any step throws.
        /// </summary>
        public static Outline GetRebarOutline(RebarPredimensionInfo rInfo)
        {
            Outline retOutline = null;
            try
            {
                XYZ p1 = rInfo.RebarDrivingCurve.GetEndPoint(0);
                XYZ p2 = rInfo.RebarDrivingCurve.GetEndPoint(1);
                XYZ p3 = null;
                XYZ p4 = null;

                bool barIsExtendedToTopFace = rInfo.RebarOrRebarInSystem.GetParameterValueAsIntegerOrNull(BuiltInParameter.REBAR_IS_SET_ON_FULL_SPAN_TOP).GetBoolFromIntegerValue();
                bool barIsExtendedToBottomFace = rInfo.RebarOrRebarInSystem.GetParameterValueAsIntegerOrNull(BuiltInParameter.REBAR_IS_SET_ON_FULL_SPAN_BOTTOM).GetBoolFromIntegerValue();

                Line distributionPathOrDummyLine = rInfo.GetDistributionPath();
                if (distributionPathOrDummyLine != null)
                {
                    // Example: a driving curve from (0,0,0) to (0,5,0), a path along X of length 4
                    // and MaxSpacing 0.5, with neither full-span flag set. This gives p1
                    // (0.5,0,0), p2 (0.5,5,0), p3 (3.5,5,0) and p4 (3.5,0,0).
                    p4 = p1 + distributionPathOrDummyLine.Direction * distributionPathOrDummyLine.Length;
                    p3 = p2 + distributionPathOrDummyLine.Direction * distributionPathOrDummyLine.Length;
                    if (!barIsExtendedToTopFace)
                    {
                        p1 += distributionPathOrDummyLine.Direction * rInfo.MaxSpacing;
                        p2 += distributionPathOrDummyLine.Direction * rInfo.MaxSpacing;
                    }
                    if (!barIsExtendedToBottomFace)
                    {
                        p4 -= distributionPathOrDummyLine.Direction * rInfo.MaxSpacing;
                        p3 -= distributionPathOrDummyLine.Direction * rInfo.MaxSpacing;
                    }

                    // A real set gets the diagonal from the first bar's start to the last bar's
                    // end. A single bar, or a set with a zero-length path, gets a short line along
                    // Normal as long as the bar diameter, so the overlap pass still sees a
                    // segment.
                    if (rInfo.Layout != RebarLayoutRule.Single && !DoubleUtilities.IsDoublesEqual(distributionPathOrDummyLine.Length, 0d))
                    {
                        rInfo.OverlapInfo.LineRepresentingForPriority = LineUtils.NewLineBound(p1, p3);
                    }
                    else
                    {
                        rInfo.OverlapInfo.LineRepresentingForPriority = LineUtils.NewLineBound(p1, p1 + rInfo.Normal * rInfo.GetBarDiameter());
                    }

                    // FixBBoxMinMax orders the coordinates of p1 and p4 so the Outline gets a
                    // valid minimum and maximum. The outline spans only the p1-to-p4 edge, not p2
                    // and p3.
                    BoundingBoxUtils.FixBBoxMinMax(ref p1, ref p4);
                    retOutline = new Outline(p1, p4);
                    rInfo.OverlapInfo.OutlineBox = retOutline;
                }
            }
            catch
            {
            }
            return retOutline;
        }

        /// <summary>
        /// Turns a list of bars into one dimension per plane group, or one for the whole list when
        /// checkForSamePlane is false. References from all bars in a group are pooled, and
        /// duplicates at the same position along the measuring direction are dropped. The group's
        /// first bar supplies position, view and document. The width parameter is filled with
        /// whichever pair the caller passes, so height passes hand in the height pair.
        /// </summary>
        private void DimensionAllignedRebars(View v, Line line, DimensionsPair width, List<RebarPredimensionInfo> info, List<RebarPredimensionInfo> verticalWithNumberSpacing, PositionType mainPosition = PositionType.Undefined, bool measureWidth = true, bool checkForSamePlane = true)
        {
            foreach (var item in GroupRebarsBySamePlane(v, verticalWithNumberSpacing, checkForSamePlane))
            {
                List<LineAndReference> ra = new List<LineAndReference>();
                item.ForEach(x => ra.AddRange(GetReferenceArrayNotSingleLR(x, measureWidth)));
                if (ra.Count >= 1)
                {
                    ReferenceArray raF = GetNonDuplicate(ra, v, measureWidth);
                    // isBarSet is the inverse of checkForSamePlane, so ungrouped lists get bar set
                    // filing. CreateDimensionNotSingle still needs at least two references after
                    // host faces are added.
                    CreateDimensionNotSingle(item[0], width, measureWidth, item[0].RebarOrRebarInSystem.Document, raF, line, item, mainPosition, !checkForSamePlane);
                }
            }
        }

        /// <summary>
        /// Appends the priority face references only when the bar asks for host faces and rArray
        /// already holds at least one reference, so faces alone never make a dimension. Width uses
        /// priorityLeftRight and height uses priorityTopBottom. Null entries and null references
        /// are skipped, and an exception leaves the array as filled so far.
        /// </summary>
        private void AddHostElementFaces(RebarPredimensionInfo rInfo, bool measureWidth, ReferenceArray rArray, bool isBarSet = false)
        {
            try
            {
                if (rInfo.IsHostElementFacesNeeded(allowSettings, isBarSet))
                {
                    if (measureWidth)
                    {
                        if (priorityLeftRight != null && rArray.Size > 0)
                        {
                            foreach (var item in priorityLeftRight)
                            {
                                if (item != null)
                                {
                                    if (item.Reference != null)
                                    {
                                        rArray.Append(item.Reference);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (priorityTopBottom != null && rArray.Size > 0)
                        {
                            foreach (var item in priorityTopBottom)
                            {
                                if (item != null)
                                {
                                    if (item.Reference != null)
                                    {
                                        rArray.Append(item.Reference);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Without plane checking, the whole list forms one group, even when it is empty. Otherwise
        /// the first remaining bar collects every bar whose driving-curve plane contains that bar's
        /// plane origin; the group is added and its members are removed by element Id, until no
        /// bars remain. Example: three bars on plane A and one on a parallel plane B yield groups
        /// of three and one. The input list is copied, so the caller's list is not changed.
        /// </summary>
        private static List<List<RebarPredimensionInfo>> GroupRebarsBySamePlane( View v, List<RebarPredimensionInfo> verticalWithNumberSpacingOrg, bool checkForSamePlane)
        {
            if (!checkForSamePlane)
            {
                return new List<List<RebarPredimensionInfo>>() { verticalWithNumberSpacingOrg };
            }

            List<List<RebarPredimensionInfo>> verticalWithNumberSpacingAll = new List<List<RebarPredimensionInfo>>();
            List<RebarPredimensionInfo> verticalWithNumberSpacing = new List<RebarPredimensionInfo>(verticalWithNumberSpacingOrg);
            while (verticalWithNumberSpacing.Count > 0)
            {
                List<RebarPredimensionInfo> samePlane = verticalWithNumberSpacing.FindAll(x => PlaneUtils.PointLiesOnThePlane(x.RebarPlaneWhereMainDrivingCurvesLies.Normal, x.RebarPlaneWhereMainDrivingCurvesLies.Origin, verticalWithNumberSpacing[0].RebarPlaneWhereMainDrivingCurvesLies.Origin));
                verticalWithNumberSpacingAll.Add(samePlane);
                if (samePlane.Count == 0)
                {
                    verticalWithNumberSpacingAll.Add(new List<RebarPredimensionInfo>() { verticalWithNumberSpacing[0] });
                }
                verticalWithNumberSpacing.RemoveAll(x => samePlane.Any(y => y.RebarOrRebarInSystem.Id == x.RebarOrRebarInSystem.Id));
            }
            return verticalWithNumberSpacingAll;
        }

        /// <summary>
        /// True when the distance from x's start to its projection on bar i's unbounded driving
        /// curve is a whole multiple of kvp.Key within 0.001. Example: key 0.5 with distance 1.5
        /// leaves remainder 0 and counts as aligned; distance 1.2 leaves 0.2 and does not.
        /// </summary>
        private static bool IsAlligned(KeyValuePair<double, List<RebarPredimensionInfo>> kvp, int i, RebarPredimensionInfo x)
        {
            return DoubleUtilities.IsDoublesEqual(x.RebarStartP.DistanceTo(ProjectionUtils.GetPointProjected(kvp.Value[i].RebarDrivingCurveUnbound, x.RebarStartP)) % kvp.Key, 0d, 0.001);
        }

        /// <summary>
        /// Keeps one reference per position along the measuring direction. The first end point of
        /// each item.L is projected onto an unbounded line through the view origin, along
        /// RightDirection for width or UpDirection for height. item.R is appended only when no
        /// earlier kept point is almost equal. Example: two bars at the same right coordinate but
        /// different heights give one reference for a width dimension, and the order of ra decides
        /// which one survives.
        /// </summary>
        private static ReferenceArray GetNonDuplicate(List<LineAndReference> ra, View v, bool measureWidth)
        {
            ReferenceArray retRa = new ReferenceArray();
            try
            {
                XYZ dir = v.RightDirection;
                if (!measureWidth)
                {
                    dir = v.UpDirection;
                }

                Line proj = LineUtils.NewLineUnbound(v.Origin, dir);

                List<XYZ> added = new List<XYZ>();
                foreach (var item in ra)
                {
                    XYZ p1 = ProjectionUtils.GetPointProjected(proj, item.L.GetEndPoint(0));
                    if (!added.Any(x => x.IsAlmostEqualTo(p1)))
                    {
                        added.Add(p1);
                        retRa.Append(item.R);
                    }
                }
            }
            catch { }
            return retRa;
        }

        /// <summary>
        /// Appends every reference of ra2 to ra in order. ra2 is not changed, and an exception
        /// stops the copy at that point.
        /// </summary>
        public static void JoinRa(ReferenceArray ra, ReferenceArray ra2)
        {
            try
            {
                foreach (Reference item in ra2)
                {
                    ra.Append(item);
                }
            }
            catch { }
        }

        /// <summary>
        /// Chooses the overload from the first non-null of R, RIS and RbContainerItem, in that
        /// order, and returns an empty list when all three are null.
        /// </summary>
        public static List<Curve> GetRebarCenterLines(RebarPredimensionInfo rInfo)
        {
            if (rInfo.R != null)
            {
                return GetRebarCenterLines(rInfo.R);
            }
            if (rInfo.RIS != null)
            {
                return GetRebarCenterLines(rInfo.RIS);
            }
            if (rInfo.RbContainerItem != null)
            {
                return GetRebarCenterLines(rInfo.RbContainerItem);
            }
            return new List<Curve>();
        }

        private static List<Curve> GetRebarCenterLines(Rebar r)
        {
            return TelvaVia.ElementUtils.RebarUtils.GetRebarCenterLines(r, false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves);
        }

        private static List<Curve> GetRebarCenterLines(RebarInSystem ris)
        {
            return TelvaVia.ElementUtils.RebarUtils.GetRebarCenterLines(ris, false, true, true);
        }

        private static List<Curve> GetRebarCenterLines(RebarContainerItem rci)
        {
            return TelvaVia.ElementUtils.RebarUtils.GetRebarCenterLines(rci, false, true, true);
        }

        /// <summary>
        /// Dimensions one bar. Unless REBARS_ENABLE_STIRRUPS is set, only bars whose shape style is
        /// Standard go on. Centerline lines are matched to view geometry lines by AreLinesEqual,
        /// because dimensions need the references that geometry lines carry; segments without a
        /// match are dropped. Single bars, and height measurements of bars that cannot use several
        /// lines, go to DimensionSingleRebar; all others go to DimensionRebarGridBetweenRebars.
        /// </summary>
        private void DimenionRebar(RebarPredimensionInfo rInfo, List<FaceAndReference> priority, ref DimensionsPair dp, ref DimensionsPair dpOposite, bool measureWidth)
        {
            try
            {
                bool isStirrup = rInfo.Shape.RebarStyle == Autodesk.Revit.DB.Structure.RebarStyle.Standard;

                if (GLOBAL_DIMENSION_SETTINGS.REBARS_ENABLE_STIRRUPS)
                {
                    isStirrup = true;
                }
                if (rInfo.RebarOrRebarInSystem != null && isStirrup)
                {
                    Document doc = rInfo.RebarOrRebarInSystem.Document;


                    List<Curve> geLines = GetRebarCenterLines(rInfo);
                    geLines = geLines.FindAll(x => x is Line).ToList();

                    List<Line> geLines2 = new List<Line>();

                    Autodesk.Revit.DB.Options op = rInfo.RebarOrRebarInSystem.Document.Application.Create.NewGeometryOptions();
                    // ComputeReferences gives geometry lines references that NewDimension accepts.
                    // Non-visible objects are included and the view is set, so the lines match the
                    // geometry this view generates.
                    op.ComputeReferences = true;
                    op.IncludeNonVisibleObjects = true;
                    op.View = rInfo.V;

                    using (GeometryElement ge = rInfo.RebarOrRebarInSystem.get_Geometry(op))
                    {
                        if (ge != null)
                        {
                            geLines2 = ge.OfType<Line>().ToList();
                        }

                        List<Line> theGeLines = new List<Line>();

                        foreach (Line l in geLines)
                        {
                            // Matching follows centerline order, so theGeLines keeps the segment
                            // order of the bar and GetVecToCross sees its first two segments.
                            var theLine = geLines2.Find(x => LineUtils.AreLinesEqual(l, x));
                            if (theLine != null)
                            {
                                theGeLines.Add(theLine);
                            }
                        }
                        // For a bent bar this is the normal of its first two segments; for a
                        // straight bar it is the view direction. Dimension lines are offset along
                        // their own direction crossed with this vector.
                        var vecToCross = GetVecToCross(rInfo.V, theGeLines);
                        if (rInfo.Allow(allowSettings))
                        {
                            bool useClassicDimension = true;
                            if (rInfo.IsRebarAsSingleInView || (useClassicDimension && !measureWidth && !rInfo.CanMeasureWithMultiLines(measureWidth)))
                            {
                                DimensionSingleRebar(rInfo, dp, dpOposite, measureWidth, doc, ref geLines2, ref theGeLines, vecToCross, new List<RebarPredimensionInfo>() { rInfo });
                            }
                            else
                            {
                                DimensionRebarGridBetweenRebars(rInfo, dp, measureWidth, doc, ref geLines2, ref theGeLines, vecToCross);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// When every pair of neighbouring segments meets at a right angle, real dimensions are
        /// placed. Otherwise each segment gets a text note with its length. Returns null on any
        /// exception.
        /// </summary>
        private Dimension DimensionSingleRebar(RebarPredimensionInfo rInfo, DimensionsPair dp, DimensionsPair dpOposite, bool measureWidth, Document doc, ref List<Line> geLinesAll, ref List<Line> geLines2, XYZ vectTocross, List<RebarPredimensionInfo> allRebarsInDimension)
        {
            try
            {
                if (IsAllLines90Degree(geLines2))
                {
                    return DimensionSingleRebar90Degree(rInfo, dp, dpOposite, measureWidth, doc, ref geLinesAll, ref geLines2, vectTocross, allRebarsInDimension);
                }
                else
                {
                    return DimensionSingleRebarWithTextNotes(rInfo, dp, dpOposite, measureWidth, doc, vectTocross, allRebarsInDimension);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Only neighbouring segments are compared, so an L or U shape counts as right-angled while
        /// a 135-degree hook does not. One line returns true, and an empty list also returns true
        /// because the loop does not run.
        /// </summary>
        private bool IsAllLines90Degree(List<Line> geLines2)
        {
            try
            {
                if (geLines2.Count == 1)
                {
                    return true;
                }
                for (int i = 1; i <= geLines2.Count - 1; i++)
                {
                    if (!LineUtils.IsLinesPerpendicular(geLines2[i - 1], geLines2[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Places one dimension per segment of a right-angled bar, measured between the references
        /// on either side of it. The first and last segments use the nearest perpendicular geometry
        /// line at their outer end, and a middle segment uses its previous and next segments. A
        /// dimension is made only when both references exist and CurveUtils.IsCollinearCurves
        /// accepts the two side lines. Example: for a U with legs A and C and base B, at i equal to
        /// 1 the side lines are A and C.
        /// </summary>
        private Dimension DimensionSingleRebar90Degree(RebarPredimensionInfo rInfo, DimensionsPair dp, DimensionsPair dpOposite, bool measureWidth, Document doc, ref List<Line> geLinesAll, ref List<Line> geLines2, XYZ vectTocross, List<RebarPredimensionInfo> allRebarsInDimension)
        {
            int count = geLines2.Count;
            for (int i = 0; i < count; i++)
            {
                // Both lists are re-read from the geometry on every pass, replacing the ref lists
                // the caller passed. The loop still runs for the count taken before the first
                // re-read.
                geLines2 = RebarDimensionManager.GetLinesWithRefereneceEqualToRebarCenterlines(rInfo, measureWidth, rInfo.Position, true);
                geLinesAll = RebarDimensionManager.GetAlllinesInGeometry(rInfo, true, true);
                Reference p1 = null;
                Reference p2 = null;
                Line l1 = null;
                Line l2 = null;
                // A bar with one segment is measured between the perpendicular lines nearest to
                // each of its two ends.
                if (i == 0 && i == geLines2.Count - 1)
                {
                    p1 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 0, out l1);
                    p2 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 1, out l2);
                }
                else if (i == 0)
                {
                    p1 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 0, out l1);
                    p2 = geLines2[i + 1].Reference;
                    l2 = geLines2[i + 1];
                }
                else if (i == geLines2.Count - 1)
                {
                    p1 = geLines2[i - 1].Reference;
                    l1 = geLines2[i - 1];
                    p2 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 1, out l2);
                }
                else
                {
                    p1 = geLines2[i - 1].Reference;
                    p2 = geLines2[i + 1].Reference;
                    l1 = geLines2[i - 1];
                    l2 = geLines2[i + 1];
                }
                if (p1 != null && p2 != null && CurveUtils.IsCollinearCurves(l1, l2))
                {
                    Line dimensionLine = LineUtils.NewLineBound(geLines2[i].GetEndPoint(0), geLines2[i].GetEndPoint(1));
                    // When the segment is not perpendicular to l1, the dimension line is rebuilt
                    // from the segment's start. Its direction is the vector from l2's start,
                    // projected onto l1's line, to l2's start itself, scaled by 10.
                    if (!LineUtils.IsLinesPerpendicular(dimensionLine, l1))
                    {
                        Line dimensionLineL1 = LineUtils.NewLineUnbound(l1.GetEndPoint(0), l1.GetVectorOfCurve());

                        XYZ refP = l2.GetEndPoint(0);
                        var proj = ProjectionUtils.GetPointProjected(dimensionLineL1, refP);
                        dimensionLine = LineUtils.NewLineBound(dimensionLine.GetEndPoint(0), dimensionLine.GetEndPoint(0) + proj.GetVector(refP) * 10);

                        if (dimensionLine != null)
                        {
                            var d1Ukrastiplane = dimensionLine.GetVectorOfCurve().CrossProduct(rInfo.V.ViewDirection);

                            Line uCenterLine = LineUtils.NewLineUnbound(dimensionLine.GetEndPoint(0) + d1Ukrastiplane * 99999, proj.GetVector(refP));

                            XYZ p01 = geLines2[i].GetEndPoint(0);
                            XYZ p02 = geLines2[i].GetEndPoint(1);

                            XYZ pP01 = ProjectionUtils.GetPointProjected(uCenterLine, p01);
                            XYZ pP02 = ProjectionUtils.GetPointProjected(uCenterLine, p02);

                            // The dimension line is moved to whichever segment end lies nearer to
                            // uCenterLine, the unbounded line placed far out along d1Ukrastiplane.
                            if (p02.DistanceTo(pP02) < p01.DistanceTo(pP01))
                            {
                                dimensionLine = LineUtils.NewLineBound(geLines2[i].GetEndPoint(1), geLines2[i].GetEndPoint(1) + proj.GetVector(refP) * 10);
                            }
                        }
                        else
                        {
                            // If the rebuilt line is null, the segment falls back to the
                            // perpendicular lines at its two ends. It is skipped unless those
                            // lines are collinear and perpendicular to it.
                            p1 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 0, out l1);
                            p2 = Get90DegreeIntersectons(doc, geLinesAll, geLines2[i], 1, out l2);
                            dimensionLine = LineUtils.NewLineBound(geLines2[i].GetEndPoint(0), geLines2[i].GetEndPoint(1));
                            if (!CurveUtils.IsCollinearCurves(l1, l2) || !LineUtils.IsLinesPerpendicular(dimensionLine, l1))
                            {
                                continue;
                            }
                        }

                    }
                    ReferenceArray ra = new ReferenceArray();
                    ra.Append(p1);
                    ra.Append(p2);

                    // The dimension line is moved sideways by its direction crossed with
                    // vectTocross, scaled by GetDimensionDistanceFromFrame using the single-bar
                    // distance factor.
                    XYZ distFR = dimensionLine.GetVectorOfCurve().CrossProduct(vectTocross) * GetDimensionDistanceFromFrame(doc, null, rInfo.V, dimensionLine, ra, allowSettings.SingleBarInView.DistanceFromElementFactor);
                    dimensionLine = dimensionLine.MoveLine(distFR);

                    // u90Ukr is true only for a bar with a single segment.
                    bool u90Ukr = geLines2.Count == 1;

                    // For one straight segment with this setting on, host faces are added and the
                    // offset line is replaced by the frame line on the side given by Position. A
                    // null frame line leaves the offset line in place.
                    if (u90Ukr && allowSettings.SingleBarInView.PutDimensionOnStraigthBarOutsideHostFaces)
                    {
                        AddHostElementFaces(rInfo, TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.RightDirection, dimensionLine.Direction), ra);
                        if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.RightDirection, dimensionLine.Direction))
                        {
                            if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Top) && topLine != null)
                            {
                                dimensionLine = topLine;
                            }
                            else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Bottom) && bottomLine != null)
                            {
                                dimensionLine = bottomLine;
                            }
                        }
                        else if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.UpDirection, dimensionLine.Direction))
                        {
                            if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Left) && leftLine != null)
                            {
                                dimensionLine = leftLine;
                            }
                            else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Right) && rightLine != null)
                            {
                                dimensionLine = rightLine;
                            }
                        }
                    }

                    if (dimensionLine != null)
                    {
                        Autodesk.Revit.DB.Dimension d = null;
                        if (dimType == null)
                        {
                            d = doc.Create.NewDimension(rInfo.V, dimensionLine, ra);
                        }
                        else
                        {
                            d = doc.Create.NewDimension(rInfo.V, dimensionLine, ra, dimType);
                        }

                        if (d != null)
                        {
                            // A dimension with no segments and a zero value measures nothing, so
                            // it is deleted.
                            if (d.NumberOfSegments == 0 && d.Value == 0)
                            {
                                TelvaVia.ElementUtils.DocumentUtils.DeleteElement(d);
                                d = null;
                            }
                            else
                            {
                                if (u90Ukr)
                                {
                                    // A single straight bar running along RightDirection is filed
                                    // in dpOposite by its Top flag, and one along UpDirection in
                                    // dp by its Left flag. Any other direction, and every segment
                                    // of a bent bar, goes to dp.Others.
                                    if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.RightDirection, dimensionLine.Direction))
                                    {
                                        DimensionsPair t = dp;
                                        t = dpOposite;
                                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Top))
                                        {
                                            t.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Top));
                                        }
                                        else
                                        {
                                            t.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Bottom));
                                        }
                                    }
                                    else if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.UpDirection, dimensionLine.Direction))
                                    {
                                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Left))
                                        {
                                            dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Left));
                                        }
                                        else
                                        {
                                            dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Right));
                                        }
                                    }
                                    else
                                    {
                                        dp.Others.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, rInfo.Position));
                                    }
                                }
                                else
                                {
                                    dp.Others.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, rInfo.Position));
                                }
                            }
                            // A single straight bar returns its dimension at once. A bent bar goes
                            // through all its segments, and the method then returns null.
                            if (u90Ukr)
                            {
                                return d;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For bars with bends that are not right angles, places a text note at the middle of each
        /// straight centerline segment. The note shows the segment's length between its
        /// intersections with its neighbours, runs along the segment and is moved off it. Each note
        /// is added to CreatedTextNotes. The method returns null in every case, so callers get no
        /// dimension from this path.
        /// </summary>
        private Dimension DimensionSingleRebarWithTextNotes(RebarPredimensionInfo rInfo, DimensionsPair dp, DimensionsPair dpOposite, bool measureWidth, Document doc, XYZ vectTocross, List<RebarPredimensionInfo> allRebarsInDimension)
        {
            double factorT = _settings.RebarSettings.SingleBarInView.DistanceFromElementFactor;
            TextNoteType tnt = _settings.DimesnionPrioritys.DimensionTextNoteType.GetSavedType<TextNoteType>(rInfo.RebarOrRebarInSystem.Document);
            DimensionType dimTypeT = null;
            if (dimType != null)
            {
                dimTypeT = dimType;
            }
            else
            {

                // With no dimension type set, a temporary dimension over the first referenced
                // geometry line is created and deleted again inside its own try, so a failure
                // there does not stop the notes.
                try
                {
                    var dimT = GetAlllinesInGeometry(rInfo, true, true).First(x => x.Reference != null);
                    ReferenceArray raT = new ReferenceArray();
                    raT.Append(dimT.GetEndPointReference(0));
                    raT.Append(dimT.GetEndPointReference(1));
                    var d1t = rInfo.V.Document.Create.NewDimension(rInfo.V, dimT, raT);


                    if (d1t != null)
                    {
                        var _ = d1t.DimensionType;

                    }
                    TelvaVia.ElementUtils.DocumentUtils.DeleteElement(d1t);
                }
                catch
                {
                }
            }


            List<Curve> geLines = GetRebarCenterLines(rInfo).FindAll(x => x is Line).ToList();

            // lln pairs each segment with its measured length, computed by
            // GetLineLengthsIntersected.
            var lln = GetLineLengthsIntersected(doc, geLines);
            for (int i = 0; i < lln.Count; i++)
            {
                XYZ middlePointT = CurveUtils.GetMiddlePointOfCurve(lln[i].Item1);
                XYZ neVec = lln[i].Item1.GetVectorOfCurve();

                XYZ neSobraFr = neVec.CrossProduct(rInfo.V.ViewDirection);

                // The length is converted from internal units to the document's display length
                // units and written unrounded. Example: an internal length of 2 with display units
                // of millimetres gives 609.6.
                string value = UnitUtils.ConvertFromInternalUnits(lln[i].Item2, doc.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits).ToString();

                // The negated angle from the view's right direction to the segment turns the note
                // so that its text follows the segment.
                double agT = -AngleUtils.GetRealAngle(rInfo.V.RightDirection, neVec);

                TextNote tn = TextNoteUtils.NewTextNote(rInfo.V.Document, rInfo.V, middlePointT, TextAlignFlags.TEF_ALIGN_CENTER, value, tnt, agT);

                double adjustmentFactor = (1 / 864d);
                if (tn != null)
                {
                    if (tnt != null)
                    {
                        ElementInfoUtils.ChangeTypeId(ref tn, tnt.Id);
                    }

                    // Regenerating after the type change makes tn.Height reflect the new type
                    // before it is used for the offset.
                    DocumentRefreshUtils.RegenerateDocument(rInfo.RebarOrRebarInSystem.Document);
                    CreatedTextNotes.Add(tn);
                    // The measured text width is scaled by adjustmentFactor, and also by the view
                    // scale unless InsertTextNotesBy2016Methods is set, to give the note width.
                    var width = TextNoteUtils.GetTextWidth(TextNoteUtils.GetFont(tn.TextNoteType), tn.Text).Width * adjustmentFactor;
                    if (!TextNoteUtils.InsertTextNotesBy2016Methods)
                    {
                        tn.Width = width * rInfo.V.Scale;
                    }
                    double h = tn.Height;
                    // The note moves to the side opposite neSobraFr by factorT times the note
                    // height times the view scale times 0.6. Example: factor 1, height 0.01 and
                    // scale 50 give 0.3.
                    XYZ tnMovement = neSobraFr.Negate() * factorT * (h * rInfo.V.Scale * 0.6);
                    TransformationUtils.MoveElement(tn, tnMovement, false);
                }
            }


            return null;
        }

        /// <summary>
        /// Returns each segment with its length measured between the extended lines of its
        /// neighbours. The first runs from its start to where it meets the next segment's line, a
        /// middle one between its meetings with the previous and next lines, and the last from its
        /// meeting with the previous line to its end. A missing intersection falls back to the
        /// segment's own end point. Example: A from (0,0,0) to (2,0,0), then B to (3,1,0), gives A
        /// 2 and B about 1.414.
        /// </summary>
        private List<Tuple<Line, double>> GetLineLengthsIntersected(Document doc, List<Curve> geLines2)
        {
            List<Tuple<Line, double>> l = new List<Tuple<Line, double>>();
            try
            {
                for (int i = 0; i < geLines2.Count; i++)
                {
                    XYZ _p = null;
                    if (i == 0)
                    {
                        var l1 = LineUtils.NewLineUnbound(geLines2[i + 1].GetEndPoint(0), geLines2[i + 1].GetVectorOfCurve());
                        _p = IntersectionUtils.GetCurvesIntersectionPoint(LineUtils.NewLineUnbound(geLines2[i].GetEndPoint(0), geLines2[i].GetVectorOfCurve()), l1, null);

                        if (_p == null)
                        {
                            _p = geLines2[i].GetEndPoint(1);
                        }
                        l.Add(new Tuple<Line, double>(geLines2[i] as Line, geLines2[i].GetEndPoint(0).DistanceTo(_p)));
                    }
                    else if (i != geLines2.Count - 1)
                    {
                        var l1 = LineUtils.NewLineUnbound(geLines2[i + 1].GetEndPoint(0), geLines2[i + 1].GetVectorOfCurve());
                        var l2 = LineUtils.NewLineUnbound(geLines2[i].GetEndPoint(0), geLines2[i].GetVectorOfCurve());
                        var l3 = LineUtils.NewLineUnbound(geLines2[i - 1].GetEndPoint(0), geLines2[i - 1].GetVectorOfCurve());

                        _p = IntersectionUtils.GetCurvesIntersectionPoint(l2, l1, null);
                        XYZ _p2 = IntersectionUtils.GetCurvesIntersectionPoint(l2, l3, null);
                        if (_p == null)
                        {
                            _p = geLines2[i].GetEndPoint(1);
                        }
                        if (_p2 == null)
                        {
                            _p2 = geLines2[i].GetEndPoint(0);
                        }
                        l.Add(new Tuple<Line, double>(geLines2[i] as Line, _p2.DistanceTo(_p)));
                    }
                    else if (i == geLines2.Count - 1 && i != 0)
                    {
                        var l3 = LineUtils.NewLineUnbound(geLines2[i - 1].GetEndPoint(0), geLines2[i - 1].GetVectorOfCurve());
                        _p = IntersectionUtils.GetCurvesIntersectionPoint(LineUtils.NewLineUnbound(geLines2[i].GetEndPoint(0), geLines2[i].GetVectorOfCurve()), l3, null);

                        if (_p == null)
                        {
                            _p = geLines2[i].GetEndPoint(0);
                        }
                        l.Add(new Tuple<Line, double>(geLines2[i] as Line, geLines2[i].GetEndPoint(1).DistanceTo(_p)));
                    }
                }
            }
            catch { }
            return l;
        }

        private Dimension DimensionRebarGridBetweenRebars(RebarPredimensionInfo rInfo, DimensionsPair dp, bool measureWidth, Document doc, ref List<Line> geLinesAll, ref List<Line> geLines2, XYZ vectTocross)
        {
            try
            {
                if (!rInfo.CanMeasureWithMultiLines(measureWidth))
                {
                    return null;
                }
                ReferenceArray ra = GetReferenceArrayNotSingle(rInfo, measureWidth);
                if (ra.Size >= 1)
                {
                    XYZ toSort = null;
                    if (measureWidth)
                    {
                        toSort = rInfo.V.RightDirection;
                    }
                    else
                    {
                        toSort = rInfo.V.UpDirection;
                    }
                    Line dimensionLine = LineUtils.NewLineBound(rInfo.RebarDrivingCurve.GetEndPoint(0), rInfo.RebarDrivingCurve.GetEndPoint(0) + toSort.Multiply(10));
                    XYZ neSobraFr = toSort.CrossProduct(vectTocross) * GetDimensionDistanceFromFrame(doc, null, rInfo.V, dimensionLine, ra, allowSettings.SingleBarInView.DistanceFromElementFactor);
                    dimensionLine = dimensionLine.MoveLine(neSobraFr);
                    if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.RightDirection, dimensionLine.Direction))
                    {
                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Top) && topLine != null)
                        {
                            dimensionLine = topLine;
                        }
                        else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Bottom) && bottomLine != null)
                        {
                            dimensionLine = bottomLine;
                        }
                        // A line along RightDirection is cleared for a height measurement, and one
                        // along UpDirection for a width measurement. CreateDimensionNotSingle then
                        // makes nothing for a mismatched direction.
                        if (!measureWidth)
                        {
                            dimensionLine = null;
                        }
                    }
                    else if (TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(rInfo.V.UpDirection, dimensionLine.Direction))
                    {
                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Left) && leftLine != null)
                        {
                            dimensionLine = leftLine;
                        }
                        else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Right) && rightLine != null)
                        {
                            dimensionLine = rightLine;
                        }
                        if (measureWidth)
                        {
                            dimensionLine = null;
                        }
                    }

                    return CreateDimensionNotSingle(rInfo, dp, measureWidth, doc, ra, dimensionLine, new List<RebarPredimensionInfo>() { rInfo });
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Creates the dimension when a line is given and at least two references exist after
        /// AddHostElementFaces, then files it in dp. When isBarSet is false, mainPosition decides
        /// the side if it is set, otherwise rInfo.Position does; a bar flagged on both sides goes
        /// to the bottom or right list. Bar sets with Undefined go to TopOrLeft for width and
        /// BottomOrRight for height. Otherwise Top or Left goes to TopOrLeft tagged Top, and the
        /// rest to BottomOrRight tagged Bottom.
        /// </summary>
        private Dimension CreateDimensionNotSingle(RebarPredimensionInfo rInfo, DimensionsPair dp, bool measureWidth, Document doc, ReferenceArray ra, Line dimensionLine, List<RebarPredimensionInfo> allRebarsInDimension, PositionType mainPosition = PositionType.Undefined, bool isBarSet = false)
        {
            try
            {
                if (dimensionLine != null)
                {
                    AddHostElementFaces(rInfo, measureWidth, ra, isBarSet);
                    if (ra.Size > 1)
                    {
                        Dimension d = null;
                        if (dimType == null)
                        {
                            d = doc.Create.NewDimension(rInfo.V, dimensionLine, ra);
                        }
                        else
                        {
                            d = doc.Create.NewDimension(rInfo.V, dimensionLine, ra, dimType);
                        }
                        if (d != null)
                        {
                            if (!isBarSet)
                            {
                                if (measureWidth)
                                {
                                    if (mainPosition == PositionType.Undefined)
                                    {
                                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Top) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Bottom))
                                        {
                                            dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Bottom));
                                        }
                                        else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Top))
                                        {
                                            dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Top));
                                        }
                                        else
                                        {
                                            dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Bottom));
                                        }
                                    }
                                    else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(mainPosition, PositionType.Top))
                                    {
                                        dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, mainPosition));
                                    }
                                    else
                                    {
                                        dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, mainPosition));
                                    }
                                }
                                else
                                {
                                    if (mainPosition == PositionType.Undefined)
                                    {
                                        if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Left) && TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Right))
                                        {
                                            dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Right));
                                        }
                                        else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(rInfo.Position, PositionType.Left))
                                        {
                                            dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Left));
                                        }
                                        else
                                        {
                                            dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Right));
                                        }
                                    }
                                    else if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(mainPosition, PositionType.Left))
                                    {
                                        dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Left));
                                    }
                                    else
                                    {
                                        dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Right));
                                    }
                                }
                            }
                            else
                            {
                                if (mainPosition == PositionType.Undefined)
                                {
                                    if (measureWidth)
                                    {
                                        dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Top));
                                    }
                                    else
                                    {
                                        dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Bottom));
                                    }
                                }
                                else
                                {
                                    if (TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(mainPosition, PositionType.Top) || TelvaVia.Utilities.EnumUtils.EnumerationExtensions.Has<PositionType>(mainPosition, PositionType.Left))
                                    {
                                        dp.TopOrLeftDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Top));
                                    }
                                    else
                                    {
                                        dp.BottomOrRightDimensions.Add(new DimensionInfo(d, DimensioningType.Rebar, allRebarsInDimension, PositionType.Bottom));
                                    }
                                }
                            }
                            return d;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Picks bar lines by index: i equal to StartTakingLinesFromIndex, or i modulo
        /// TakeEveryOtherLine equal to it, or every line when TakeEveryOtherLine is 1. Lines
        /// without a reference are skipped. Example: start 0 with step 3 over eight lines picks 0,
        /// 3 and 6, and start 1 with step 2 picks 1, 3, 5 and 7. A step of 0 throws at the first
        /// index other than the start, and the references collected so far are returned.
        /// </summary>
        private static ReferenceArray GetReferenceArrayNotSingle(RebarPredimensionInfo rInfo, bool measureWidth)
        {
            ReferenceArray retRa = new ReferenceArray();
            try
            {
                List<Line> ra = GetHidenLinesAndSort(rInfo, measureWidth);

                for (int i = 0; i < ra.Count; i++)
                {
                    if (i == rInfo.StartTakingLinesFromIndex || i % rInfo.TakeEveryOtherLine == rInfo.StartTakingLinesFromIndex || rInfo.TakeEveryOtherLine == 1)
                    {
                        if (ra[i].Reference != null)
                        {
                            retRa.Append(ra[i].Reference);
                        }
                    }
                }
            }
            catch { }
            return retRa;
        }

        /// <summary>
        /// Uses the same index selection as GetReferenceArrayNotSingle, but keeps each reference
        /// with its line so that GetNonDuplicate can compare positions.
        /// </summary>
        private static List<LineAndReference> GetReferenceArrayNotSingleLR(RebarPredimensionInfo rInfo, bool measureWidth)
        {
            List<LineAndReference> retRa = new List<LineAndReference>();
            try
            {
                List<Line> ra = GetHidenLinesAndSort(rInfo, measureWidth);

                for (int i = 0; i < ra.Count; i++)
                {
                    if (i == rInfo.StartTakingLinesFromIndex || i % rInfo.TakeEveryOtherLine == rInfo.StartTakingLinesFromIndex || rInfo.TakeEveryOtherLine == 1)
                    {
                        if (ra[i].Reference != null)
                        {
                            retRa.Add(new LineAndReference(ra[i], ra[i].Reference));
                        }
                    }
                }
            }
            catch { }
            return retRa;
        }

        /// <summary>
        /// Returns one line per bar of the set, sorted across the view. Geometry lines are kept
        /// when parallel to the driving curve in either sense, made distinct by LineComparer, and
        /// kept only if they lie on the bar's main plane. Longer lines are taken first, and a line
        /// lying on one already taken is dropped, so overlapping pieces of one bar count once. The
        /// sort runs along RightDirection for width and UpDirection for height, swapped when mode
        /// is true.
        /// </summary>
        private static List<Line> GetHidenLinesAndSort(RebarPredimensionInfo rInfo, bool measureWidth, bool mode = false)
        {
            List<Line> ll = RebarDimensionManager.GetAlllinesInGeometry(rInfo);

            ll.RemoveAll(x => !TelvaVia.Geometry.VectorUtils.IsVectorsEqualAnySide(x.Direction, rInfo.RebarDrivingCurveVec));
            List<Line> wholeCenterLines = ll.Distinct(new LineComparer()).ToList();
            wholeCenterLines.RemoveAll(x => !PlaneUtils.LineLiesOnThePlane(rInfo.RebarPlaneWhereMainDrivingCurvesLies, x));

            List<Line> uniquenessFilter = new List<Line>();
            foreach (var item in wholeCenterLines.OrderByDescending(x => x.ApproximateLength))
            {
                if (!uniquenessFilter.Any(x => TelvaVia.Geometry.CurveUtils.IsOnCurve(item, x)))
                {
                    uniquenessFilter.Add(item);
                }
            }

            LineByDirectionComparer lComparer = null;
            if (!mode)
            {
                if (measureWidth)
                {
                    lComparer = new LineByDirectionComparer(rInfo.V.RightDirection, rInfo.V.Document);
                }
                else
                {
                    lComparer = new LineByDirectionComparer(rInfo.V.UpDirection, rInfo.V.Document);
                }
            }
            else
            {
                if (measureWidth)
                {
                    lComparer = new LineByDirectionComparer(rInfo.V.UpDirection, rInfo.V.Document);
                }
                else
                {
                    lComparer = new LineByDirectionComparer(rInfo.V.RightDirection, rInfo.V.Document);
                }
            }

            uniquenessFilter.Sort(lComparer);
            return uniquenessFilter;
        }

        /// <summary>
        /// Returns the cross product of the first two lines' directions, which is the normal of a
        /// bent bar's plane. It returns the view direction when there are fewer than two lines or
        /// the cross product throws. Example: lines along X and then Y give Z.
        /// </summary>
        private static XYZ GetVecToCross(View v, List<Line> geLines2)
        {
            XYZ toLook = v.RightDirection;
            try
            {
                if (geLines2.Count > 1)
                {
                    return geLines2[0].GetVectorOfCurve().CrossProduct(geLines2[1].GetVectorOfCurve());
                }
            }
            catch
            {
            }
            return v.ViewDirection;
        }

        /// <summary>
        /// Returns the offset for a dimension line: the dimension type's snap distance times the
        /// view scale times factor. With no type given, a temporary dimension is created to read
        /// the document's default type and is then deleted. Example: snap distance 0.01, scale 50
        /// and factor 2 give 1.0. If no type can be found or anything throws, factor itself is
        /// returned.
        /// </summary>
        public static double GetDimensionDistanceFromFrame(Document doc, DimensionType dtSimple, View view, Line dimLine, ReferenceArray ra, double factor)
        {
            try
            {

                if (dtSimple == null)
                {
                    Dimension d = null;
                    try
                    {
                        d = doc.Create.NewDimension(view, dimLine, ra);
                        if (d != null)
                        {
                            dtSimple = d.DimensionType;
                        }
                    }
                    catch { }
                    if (d != null)
                    {
                        TelvaVia.ElementUtils.DocumentUtils.DeleteElement(d);
                    }
                }
                if (dtSimple != null)
                {
                    return DimensionsUtilities.GetDimensionSnapDistance(dtSimple) * view.Scale * factor;
                }
            }
            catch
            {
            }
            return factor;
        }

        /// <summary>
        /// Returns the view geometry lines that equal the bar's straight centerline segments, in
        /// centerline order, leaving out segments without a match. The per-segment dimensioning
        /// relies on the references these lines carry.
        /// </summary>
        public static List<Line> GetLinesWithRefereneceEqualToRebarCenterlines(RebarPredimensionInfo rInfo, bool measureWidth, PositionType position, bool useView = true)
        {
            List<Line> retVal = new List<Line>();
            try
            {
                List<Line> ll = RebarDimensionManager.GetAlllinesInGeometry(rInfo, useView);
                var geLines = GetRebarCenterLines(rInfo).FindAll(x => x is Line).ToList();

                foreach (Line ll2 in geLines)
                {
                    var f = ll.Find(x => LineUtils.AreLinesEqual(ll2, x));
                    if (f != null)
                    {
                        retVal.Add(f);
                    }
                }
            }
            catch
            {
            }
            return retVal;
        }


        /// <summary>
        /// Gets all intersections on a specified curve in an model element with their respective faces
        /// </summary>
        /// <param name="curve">The specified curve</param>
        /// <param name="element">The specified modal element to check</param>
        /// <returns>A list with tuples (with Faces and XYZ items)</returns>
        public static List<PointAndFace> GetIntersections(Curve curve, Element element, View v)
        {
            // Pairs each intersection point with the face it was found on, by index. Returns null,
            // not an empty list, when anything throws.
            try
            {
                List<PointAndFace> retData = new List<PointAndFace>();
                List<Face> faces = new List<Face>();
                List<XYZ> points = GetIntersections(curve, element, ref faces, v);
                for (int i = 0; i < points.Count; i++)
                {
                    PointAndFace paf = new PointAndFace(points[i], faces[i]);
                    retData.Add(paf);
                }
                return retData;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Finds the geometry line that closes one end of a segment. Every geometry line
        /// perpendicular to line is extended and intersected with line's own extension, and the
        /// intersection nearest end point endPoint wins; its reference is returned and the line is
        /// set in l. Example: for a segment from (0,0,0) to (0,4,0), with perpendicular lines
        /// through y 0 and y 4, endPoint 1 picks the y 4 line. With no perpendicular intersection,
        /// both the result and l are null.
        /// </summary>
        private static Reference Get90DegreeIntersectons(Document doc, List<Line> geLinesAll, Line line, int endPoint, out Line l)
        {
            Reference refe = null;
            l = null;
            try
            {
                List<Tuple<XYZ, Line>> spojeni = new List<Tuple<XYZ, Line>>();
                foreach (Line line2 in geLinesAll)
                {
                    Line l1 = LineUtils.NewLineUnbound(CurveUtils.GetEndPoint(line, 0), line.GetVectorOfCurve());
                    if (LineUtils.IsLinesPerpendicular(line, line2))
                    {

                        Line l2 = LineUtils.NewLineUnbound(CurveUtils.GetEndPoint(line2, 0), line2.GetVectorOfCurve());
                        XYZ i = IntersectionUtils.GetIntersectPointFirst(l1, l2);
                        if (i != null)
                        {
                            spojeni.Add(new Tuple<XYZ, Line>(i, line2));
                        }
                    }
                }
                if (spojeni.Count > 0)
                {
                    XYZ p0 = CurveUtils.GetEndPoint(line, endPoint);
                    var li = spojeni.Select(x => new { x = x, p = x.Item1 }).OrderBy(a => a.p.DistanceTo(p0)).Select(k => k.x).First();
                    refe = spojeni.Select(x => new { x = x, p = x.Item1 }).OrderBy(a => a.p.DistanceTo(p0)).Select(k => k.x.Item2.Reference).First();
                    if (li != null)
                    {
                        refe = li.Item2.Reference;
                        l = li.Item2;
                    }
                }
            }
            catch
            {
            }

            return refe;
        }

        /// <summary>
        /// Reads the bar's geometry with references on and non-visible objects included, in the
        /// bar's view when useView is true. For a container item, the container's lines are
        /// narrowed to those that are a subset of or equal to the item's centerline curves, which
        /// excludes other items' bars. With rebarContainerTakeLinesByItem false, the whole
        /// container's lines are returned. Any exception returns the lines gathered so far.
        /// </summary>
        public static List<Line> GetAlllinesInGeometry(RebarPredimensionInfo rInfo, bool useView = true, bool rebarContainerTakeLinesByItem = true)
        {
            List<Line> geLines2 = new List<Line>();
            try
            {
                Autodesk.Revit.DB.Options op = rInfo.RebarOrRebarInSystem.Document.Application.Create.NewGeometryOptions();
                op.ComputeReferences = true;
                op.IncludeNonVisibleObjects = true;
                if (useView)
                {
                    op.View = rInfo.V;
                }

                if (rInfo.RbContainerItem != null)
                {
                    GeometryElement ge = rInfo.RebarOrRebarInSystem.get_Geometry(op);
                    if (ge != null)
                    {
                        geLines2 = ge.OfType<Line>().ToList();
                    }

                    if (rebarContainerTakeLinesByItem)
                    {
                        var cCurves = rInfo.RbContainerItem.GetCenterlineCurves(false, true, true) as List<Curve>;

                        List<Line> finalCurves = new List<Line>();

                        foreach (Curve cCurve in cCurves)
                        {
                            finalCurves.AddRange(geLines2.FindAll(x => IntersectionUtils.IsCurvesSubsetOrEqual(x, cCurve)));
                        }
                        geLines2 = finalCurves;
                    }
                }
                else
                {
                    GeometryElement ge = rInfo.RebarOrRebarInSystem.get_Geometry(op);
                    if (ge != null)
                    {
                        geLines2 = ge.OfType<Line>().ToList();
                    }
                }
            }
            catch { }
            return geLines2;
        }


        /// <summary>
        /// Gets all intersections on a specified curve in an model element with their respective faces
        /// </summary>
        /// <param name="oCurve">The specified curve</param>
        /// <param name="oElement">The specified modal element to check</param>
        /// <param name="oFaces">A list of faces to be aquired (can be null/Nothing)</param>
        /// <returns>A list with XYZ as item1 and its matching faces as item2</returns>
        public static List<XYZ> GetIntersections(Curve oCurve, Element oElement, ref List<Face> oFaces, View v)
        {
            // Intersects the curve with every face of each solid in the element's view geometry,
            // both at top level and inside geometry instances one level deep. Each hit point is
            // returned and its face appended to oFaces, and only Overlap results are read. A null
            // oFaces is replaced by a new list, while a non-empty one is appended to rather than
            // cleared, which shifts the index pairing.
            List<XYZ> retData = new List<XYZ>();
            if (oFaces == null)
            {
                oFaces = new List<Face>();
            }

            Autodesk.Revit.DB.Options op = oElement.Document.Application.Create.NewGeometryOptions();
            op.ComputeReferences = true;
            op.View = v;

            GeometryElement ge = oElement.get_Geometry(op);
            if (ge != null)
            {
                foreach (GeometryObject obj in ge)
                {
                    if (obj is Solid)
                    {
                        Solid objSolid = (Solid)obj;
                        if (objSolid.Faces != null)
                        {
                            FaceArrayIterator objIterator = objSolid.Faces.ForwardIterator();
                            while (objIterator.MoveNext())
                            {
                                if (objIterator.Current is Face)
                                {
                                    Face objFace = (Face)objIterator.Current;
                                    IntersectionResultArray results = null;
                                    if (objFace.Intersect(oCurve, out results) == SetComparisonResult.Overlap)
                                    {
                                        System.Collections.IEnumerator objEnum = results.GetEnumerator();
                                        while (objEnum.MoveNext())
                                        {
                                            if (objEnum.Current is IntersectionResult)
                                            {
                                                IntersectionResult objResult = (IntersectionResult)objEnum.Current;
                                                if (objResult.XYZPoint != null)
                                                {
                                                    XYZ p = objResult.XYZPoint;
                                                    retData.Add(p);
                                                    oFaces.Add(objFace);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (obj is GeometryInstance)
                    {
                        // GetInstanceGeometry returns the instance's solids already placed in
                        // model coordinates, so points found inside instances are comparable with
                        // top-level points.
                        GeometryElement insGeoElement = ((GeometryInstance)obj).GetInstanceGeometry();
                        if (insGeoElement != null)
                        {
                            foreach (GeometryObject insObj in insGeoElement)
                            {
                                if (insObj is Solid)
                                {
                                    Solid objSolid = (Solid)insObj;
                                    if (objSolid.Faces != null)
                                    {
                                        FaceArrayIterator objIterator = objSolid.Faces.ForwardIterator();
                                        while (objIterator.MoveNext())
                                        {
                                            if (objIterator.Current is Face)
                                            {
                                                Face objFace = (Face)objIterator.Current;
                                                IntersectionResultArray results = null;
                                                if (objFace.Intersect(oCurve, out results) == SetComparisonResult.Overlap)
                                                {
                                                    System.Collections.IEnumerator objEnum = results.GetEnumerator();
                                                    while (objEnum.MoveNext())
                                                    {
                                                        if (objEnum.Current is IntersectionResult)
                                                        {
                                                            IntersectionResult objResult = (IntersectionResult)objEnum.Current;
                                                            if (objResult.XYZPoint != null)
                                                            {
                                                                XYZ p = objResult.XYZPoint;
                                                                retData.Add(p);
                                                                oFaces.Add(objFace);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retData;
        }
    }
}
