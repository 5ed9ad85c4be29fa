/*
 * Creates Revit width and height dimensions for the openings, cuts and holes of a main element in
 * a view, grouping them by the side of the element they sit on. The public CreateWidth and
 * CreateHeight choose the front, top and left cut lists held in EC, filter them by cut type and
 * view visibility, and pass each list to a private overload. That overload splits the loops into
 * the _closedLoopOpenings and _virtualOpenings fields and walks the configured side priorities.
 * For each side, GetBySameByPosition takes matching loops out of _virtualOpenings, and
 * GetReferenceArray turns the loops into edge references closed by two main element faces. Both
 * fields are reassigned at the start of every private call, so each cut list is handled on its
 * own. Results come back as DimensionsPair values holding top/bottom or left/right DimensionInfo
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Utilities.EnumUtils;
using TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using TelvaVia.Utilities;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements
{
#pragma warning disable RCS1085
    /// <summary>
    /// Holds the main element's side faces and the current split of cut loops. The private builders
    /// reset the loop lists on each call, so one instance can serve several calls in a row.
    /// </summary>
    public class OpeningAndHolesDimensionManagerV2 : DimensionManagerBase
    {
        MainConfig _config;
        /// <summary>
        /// Supplies the transform T that GetReferenceArray applies to edge points; each constructor
        /// calls Refresh on it before any dimension is built.
        /// </summary>
        ElementUtils.GeometryUtils.CopiedGeometryHelper _h;
        VisibilityFilter _visibilityFilter;
        DimensionPositioningRules positioningRule;
        /// <summary>
        /// Main element faces that close width dimensions. GetReferenceArray takes its first and
        /// last entries as the outer planes, and CreateHeight reads this list when it picks a side
        /// for each loop.
        /// </summary>
        List<FaceAndReference> _mainElementLeftRight = new List<FaceAndReference>();
        /// <summary>
        /// Main element faces that close height dimensions; CreateWidth reads this list when it
        /// picks a side for each loop.
        /// </summary>
        List<FaceAndReference> _mainElementTopBottom = new List<FaceAndReference>();
        /// <summary>
        /// Loops added as a whole to one side's dimension (Bottom for widths, Bottom or Right for
        /// heights) instead of being matched by their position flags.
        /// </summary>
        List<ClosedFaceLoop> _closedLoopOpenings = new List<ClosedFaceLoop>();
        /// <summary>
        /// Loops matched to sides by their position flags. GetBySameByPosition removes each loop it
        /// matches, so the order of the side priorities decides which side claims a loop.
        /// </summary>
        List<ClosedFaceLoop> _virtualOpenings = new List<ClosedFaceLoop>();

        /// <summary>
        /// Stores the collaborators and refreshes _h so that its transform is current before
        /// dimensions are made.
        /// </summary>
        public OpeningAndHolesDimensionManagerV2(ElementUtils.GeometryUtils.CopiedGeometryHelper h,
            ElementCuts ec,
            List<FaceAndReference> mainElementLeftRight,
            VisibilityFilter visibilityFilter,
            View view, MainConfig config,
            DimensionType dt,
            List<FaceAndReference> mainElementTopBottom) : base(view, dt)
        {
            _h = h;
            _config = config;
            EC = ec;
            _visibilityFilter = visibilityFilter;
            _mainElementLeftRight = mainElementLeftRight;
            _mainElementTopBottom = mainElementTopBottom;
            _h.Refresh();
        }

        /// <summary>
        /// Does the same setup as the first constructor, with the two side-face lists in swapped
        /// parameter positions. Both lists have the same type, so callers must keep the top/bottom
        /// and left/right arguments in the right order.
        /// </summary>
        public OpeningAndHolesDimensionManagerV2(ElementUtils.GeometryUtils.CopiedGeometryHelper h,
        ElementCuts ec,
        List<FaceAndReference> mainElementTopBottom,
        VisibilityFilter visibilityFilter,
       View view, bool x,
       MainConfig config,
            DimensionType dt,
            List<FaceAndReference> mainElementLeftRight) : base(view, dt)
        {
            _h = h;
            _config = config;
            EC = ec;
            _visibilityFilter = visibilityFilter;
            _mainElementTopBottom = mainElementTopBottom;
            _mainElementLeftRight = mainElementLeftRight;
            _h.Refresh();
        }


        /// <summary>
        /// Builds width dimensions for one kind of item. Opening uses cuts typed Opening or Cut,
        /// joined per JoinOpeningsInOneLine; ClosedLoopHole uses Hole cuts, joined per
        /// JoinNonStandartCuts. Any other item type returns an empty pair.
        /// </summary>
        public DimensionsPair CreateWidth(Element mainElement, View view,
            XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, DimensionableItemType itemType)
        {
            DimensionsPair value = new DimensionsPair();

            // Any exception is swallowed, so a failure returns whatever pair was assigned before
            // it, at worst the empty one.
            try
            {
                var INCLUDE_IN_OPENING_SIDE_WIDTH = _config.Settings.JoinOpeningsInOneLine;
                DimensioningType dimType = DimensioningType.Openings;

                if (itemType == DimensionableItemType.Opening)
                {
                    DimensionsPair front = new DimensionsPair();
                    DimensionsPair top = new DimensionsPair();
                    DimensionsPair left = new DimensionsPair();

                    // Front or back views get the front cut list; side views get the top and left
                    // lists. A list whose view test fails keeps its empty pair.
                    if (_visibilityFilter.Back() || _visibilityFilter.Front())
                    {
                        front = CreateWidth(EC.OpeningsAndSideHolesFront
                            .FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening
                            || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                             searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    if (_visibilityFilter.Side())
                    {
                        top = CreateWidth(EC.OpeningsAndSideHolesTop.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);

                        left = CreateWidth(EC.OpeningsAndSideHolesLeft.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    // Nests the three results: front with top first, then that pair with left, so
                    // callers receive a single combined DimensionsPair.
                    value = new DimensionsPair(front, top);
                    value = new DimensionsPair(value, left);
                }
                else
                if (itemType == DimensionableItemType.ClosedLoopHole)
                {
                    dimType = DimensioningType.ClosedLoopHole;

                    // Holes switch the one-line rule from JoinOpeningsInOneLine to
                    // JoinNonStandartCuts.
                    INCLUDE_IN_OPENING_SIDE_WIDTH = _config.Settings.JoinNonStandartCuts;


                    DimensionsPair front = new DimensionsPair();
                    DimensionsPair top = new DimensionsPair();
                    DimensionsPair left = new DimensionsPair();

                    if (_visibilityFilter.Back() || _visibilityFilter.Front())
                    {
                        front = CreateWidth(EC.OpeningsAndSideHolesFront
                            .FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                             searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    if (_visibilityFilter.Side())
                    {
                        top = CreateWidth(EC.OpeningsAndSideHolesTop.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);

                        left = CreateWidth(EC.OpeningsAndSideHolesLeft.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    value = new DimensionsPair(front, top);
                    value = new DimensionsPair(value, left);

                }

            }
            catch { }


            return value;
        }
        /// <summary>
        /// Height counterpart of the public CreateWidth. It uses the same choice of cut lists, cut
        /// types, visibility tests and join settings, and delegates to the private CreateHeight.
        /// </summary>
        public DimensionsPair CreateHeight(Element mainElement, View view,
            XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, DimensionableItemType itemType)
        {
            DimensionsPair value = new DimensionsPair();

            try
            {
                var INCLUDE_IN_OPENING_SIDE_WIDTH = _config.Settings.JoinOpeningsInOneLine;
                DimensioningType dimType = DimensioningType.Openings;

                if (itemType == DimensionableItemType.Opening)
                {
                    DimensionsPair front = new DimensionsPair();
                    DimensionsPair top = new DimensionsPair();
                    DimensionsPair left = new DimensionsPair();

                    if (_visibilityFilter.Back() || _visibilityFilter.Front())
                    {
                        front = CreateHeight(EC.OpeningsAndSideHolesFront
                            .FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening
                            || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                             searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    if (_visibilityFilter.Side())
                    {
                        top = CreateHeight(EC.OpeningsAndSideHolesTop.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);

                        left = CreateHeight(EC.OpeningsAndSideHolesLeft.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Opening || x.CutInfo.TypeOfCut == TypeOfCut.Cut),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    // Same nesting order as the width result: front with top, then left.
                    value = new DimensionsPair(front, top);
                    value = new DimensionsPair(value, left);
                }
                else
                if (itemType == DimensionableItemType.ClosedLoopHole)
                {
                    dimType = DimensioningType.ClosedLoopHole;

                    INCLUDE_IN_OPENING_SIDE_WIDTH = _config.Settings.JoinNonStandartCuts;


                    DimensionsPair front = new DimensionsPair();
                    DimensionsPair top = new DimensionsPair();
                    DimensionsPair left = new DimensionsPair();

                    if (_visibilityFilter.Back() || _visibilityFilter.Front())
                    {
                        front = CreateHeight(EC.OpeningsAndSideHolesFront
                            .FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                             searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    if (_visibilityFilter.Side())
                    {
                        top = CreateHeight(EC.OpeningsAndSideHolesTop.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);

                        left = CreateHeight(EC.OpeningsAndSideHolesLeft.FindAll(x => x.CutInfo.TypeOfCut == TypeOfCut.Hole),
                            searchDirection, topLine, bottomLine, dt, INCLUDE_IN_OPENING_SIDE_WIDTH, dimType);
                    }

                    value = new DimensionsPair(front, top);
                    value = new DimensionsPair(value, left);

                }

            }
            catch { }


            return value;
        }

        /// <summary>
        /// Makes width dimensions for one list of loops and returns them as top and bottom lists.
        /// Each enabled side, in priority order, gathers its loops and keeps the visible ones. It
        /// then makes either one chained dimension for all of them or one dimension per loop,
        /// placed on topLine or bottomLine.
        /// </summary>
        DimensionsPair CreateWidth(List<ClosedFaceLoop> OpeningsAndSideHoles
            , XYZ searchDirection, Line topLine, Line bottomLine
            , DimensionType dt, bool IN_ONE_LINE, DimensioningType dimType)
        {
            DimensionsPair value = new DimensionsPair();

            var topDimensionsResult = new List<DimensionInfo>();
            var bottomDimensionsResult = new List<DimensionInfo>();

            // Only inner loops cut as Opening go to the closed list. The virtual list takes outer
            // loops and every Hole, so a hole that is an inner loop is still matched by its
            // position.
            _closedLoopOpenings = OpeningsAndSideHoles.FindAll(x => x.IsInnerLoop && x.CutInfo.TypeOfCut == TypeOfCut.Opening);

            _virtualOpenings = OpeningsAndSideHoles.FindAll(x => !x.IsInnerLoop || x.CutInfo.TypeOfCut == TypeOfCut.Hole);

            // When horizontal opening dimensions are turned off, both lists end empty for the two
            // dimension types the public methods pass, so no width dimension is made.
            if (!_config.Settings.OpeningSettings.CreateHorizontalOpeningDimensions)
            {
                _closedLoopOpenings = new List<ClosedFaceLoop>();
                if (dimType == DimensioningType.Openings || dimType == DimensioningType.ClosedLoopHole)
                {
                    _virtualOpenings = new List<ClosedFaceLoop>();
                }
            }

            // Ordered side entries, each with a PositionType and an OnOff switch. Their order
            // decides which side claims a loop first.
            var settings = _config.Settings.MainElementPriorities.ToSidesPriority(_config.Settings.JoinSideCutsTogether, false);

            try
            {

            foreach (var setting in settings)
            {
                if (setting.OnOff)
                {
                    PositionType ps = setting.Item;

                    // Takes this side's loops out of _virtualOpenings, so a later side with
                    // overlapping flags does not see them again.
                    var bySamePosition = GetBySameByPosition(ps);

                    // Closed-loop openings join the Bottom entry's dimension. If Bottom is
                    // switched off, they get no width dimension.
                    if (ps == PositionType.Bottom)
                    {
                        bySamePosition.AddRange(_closedLoopOpenings);
                    }

                    if (bySamePosition.Count > 0)
                    {
                        var preparedElements = ApplyVisibilityAndConvert(bySamePosition, searchDirection);

                        // Center positions go to the bottom line; other positions are decided by
                        // TopOrBottomConf.
                        PositionType PICK_TOP_OR_BOTTOM = PickTopOrBottom(ps);

                        var lineTopOrBottom = PickTopOrBottomLine(topLine, bottomLine, PICK_TOP_OR_BOTTOM);

                        if (IN_ONE_LINE)
                        {
                            // One chained dimension built from the references of every loop in the
                            // group plus the two main element faces.
                            ReferenceArray referenceArray1 = GetReferenceArray(preparedElements, searchDirection, _mainElementLeftRight);

                            // More than two references means at least one loop reference next to
                            // the two main faces, because GetReferenceArray adds those faces only
                            // after it finds a loop reference. Exactly two is accepted only when
                            // the first prepared element has faces and
                            // EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT is unset.
                            if (referenceArray1.Size > 2 ||
                            (referenceArray1.Size == 2 && preparedElements[0].Faces.Count > 0 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT))
                            {
                                Dimension resultDim1 = null;

                                // With no DimensionType given, the NewDimension overload without a
                                // type is used.
                                if (dt == null)
                                    resultDim1 = Doc.Create.NewDimension(View, lineTopOrBottom, referenceArray1);
                                else
                                    resultDim1 = Doc.Create.NewDimension(View, lineTopOrBottom, referenceArray1, dt);

                                if (resultDim1 != null)
                                {
                                    // Records the dimension with every loop it covers and the side
                                    // it was placed on.
                                    var IdnentiyResultDim1 = new DimensionInfo(resultDim1, dimType,
                                        preparedElements.Select(x => x.OpeningOrHole).ToList(),
                                        PICK_TOP_OR_BOTTOM);

                                    // Any side other than Top is filed in the bottom list.
                                    if (PICK_TOP_OR_BOTTOM == PositionType.Top)
                                        topDimensionsResult.Add(IdnentiyResultDim1);
                                    else
                                        bottomDimensionsResult.Add(IdnentiyResultDim1);
                                }
                            }
                        }
                        else
                        {
                            //each item own dimension
                            foreach (var item in preparedElements)
                            {
                                if (item.OpeningOrHole != null)
                                {
                                    var PICK_TOP_OR_BOTTOM_TO_CLOSER =
                                    PICK_TOP_OR_BOTTOM;

                                    // Each loop may move to the other line. The item decides this
                                    // from _mainElementTopBottom, starting from the group's side.
                                    PICK_TOP_OR_BOTTOM_TO_CLOSER =
                                    item.PickTopBottomPossitionCloserToSides(View, _mainElementTopBottom, PICK_TOP_OR_BOTTOM);

                                    // The line is picked again for each loop, so it follows that
                                    // loop's own side.
                                    lineTopOrBottom = PickTopOrBottomLine(topLine, bottomLine, PICK_TOP_OR_BOTTOM_TO_CLOSER);

                                    // Reference array for this loop alone, still closed by the
                                    // main element's left and right faces.
                                    ReferenceArray referenceArray2 =
                                        GetReferenceArray(new List<OpeningHoleAndFaces>()
                                        { item }, searchDirection, _mainElementLeftRight);

                                    // Same acceptance test as in the chained case.
                                    if (referenceArray2.Size > 2 ||
                                    (referenceArray2.Size == 2 && preparedElements[0].Faces.Count > 0 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT))
                                    {
                                        Dimension resultDim2 = null;

                                        if (dt == null)
                                            resultDim2 = Doc.Create.NewDimension(View, lineTopOrBottom, referenceArray2);
                                        else
                                            resultDim2 = Doc.Create.NewDimension(View, lineTopOrBottom, referenceArray2, dt);

                                        if (resultDim2 != null)
                                        {
                                            var IdnentiyResultDim2 = new DimensionInfo(resultDim2, dimType,
                                                new List<ClosedFaceLoop>() { item.OpeningOrHole },
                                                PICK_TOP_OR_BOTTOM_TO_CLOSER);

                                            if (PICK_TOP_OR_BOTTOM_TO_CLOSER == PositionType.Top)
                                                topDimensionsResult.Add(IdnentiyResultDim2);
                                            else
                                                bottomDimensionsResult.Add(IdnentiyResultDim2);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            }
            catch { }

            // Reversing puts the last-created dimension first. Because sides are processed in
            // priority order, the last side processed ends at the head of each list.
            topDimensionsResult.Reverse();
            bottomDimensionsResult.Reverse();

            // Top results go first in the pair, bottom results second.
            value = new DimensionsPair(topDimensionsResult,
                     bottomDimensionsResult);

            return value;

        }

        /// <summary>
        /// Height counterpart of the private CreateWidth, returning left and right lists. It
        /// differs in how loops are split, in giving closed-loop openings a dimension even when
        /// their side is switched off, and in moving bottom loops onto the Right side when
        /// right-side cuts exist.
        /// </summary>
        DimensionsPair CreateHeight(List<ClosedFaceLoop> OpeningsAndSideHoles
            , XYZ searchDirection, Line topLine, Line bottomLine
            , DimensionType dt, bool IN_ONE_LINE, DimensioningType dimType)
        {
            DimensionsPair value = new DimensionsPair();



            var leftDimensionsResult = new List<DimensionInfo>();
            var rightDimensionsResult = new List<DimensionInfo>();

            // Unlike the width split, this one ignores cut type: every inner loop is closed and
            // every outer loop is virtual.
            _closedLoopOpenings = OpeningsAndSideHoles.FindAll(x => x.IsInnerLoop);

            _virtualOpenings = OpeningsAndSideHoles.FindAll(x => !x.IsInnerLoop);

            // When vertical dimensions are turned off, both lists end empty for the dimension
            // types passed in, so nothing is made.
            if (!_config.Settings.OpeningSettings.CreateVerticalOpeningDimensions)
            {
                _closedLoopOpenings = new List<ClosedFaceLoop>();
                if (dimType == DimensioningType.Openings || dimType == DimensioningType.ClosedLoopHole)
                {
                    _virtualOpenings = new List<ClosedFaceLoop>();
                }
            }

            // Right-side cuts change where closed loops go: they move to the Right entry instead
            // of Bottom.
            bool hasRightOpenings = OpeningsAndSideHoles.Any(x => x.CutInfo.Position.Has(PositionType.Right));

            // Marks the entry that carries the closed-loop openings: Bottom when no cut sits on
            // the right, Right otherwise.
            Predicate<PositionType> lastDimensionTester = 
                position => !hasRightOpenings ? position == PositionType.Bottom : position == PositionType.Right;

            var settings = _config.Settings.MainElementPriorities.ToSidesPriority(_config.Settings.JoinSideCutsTogether, true);

            try
            {

            foreach (var setting in settings)
            {
                // A switched-off entry is still visited when it is that carrier, so closed loops
                // still get a height dimension. Example: no right cuts and Bottom off, so the
                // Bottom entry runs with an empty group plus the closed loops.
                var needAddLeftOrRight =
                    !setting.OnOff && lastDimensionTester(setting.Item);

                if (setting.OnOff || needAddLeftOrRight)
                {
                    PositionType ps = setting.Item;

                    List<ClosedFaceLoop> bySamePosition = new List<ClosedFaceLoop>();

                    // Only an enabled entry claims position-matched virtual loops; a carrier that
                    // is switched off gets just the closed loops.
                    if (setting.OnOff)
                        bySamePosition = GetBySameByPosition(ps);

                    if (hasRightOpenings)
                    {
                        if (ps == PositionType.Right)
                        {
                            bySamePosition.AddRange(_closedLoopOpenings);

                            // Bottom-positioned virtual loops that are still unclaimed are chained
                            // on the Right dimension. FindAll does not remove them from
                            // _virtualOpenings.
                            if (setting.OnOff)
                                bySamePosition.AddRange(_virtualOpenings.FindAll(x => x.CutInfo.Position.Is(PositionType.Bottom)));
                        }
                    }
                    else
                    if (ps == PositionType.Bottom)
                    {
                        bySamePosition.AddRange(_closedLoopOpenings);
                    }

                    // With right-side cuts, the Bottom entry makes no dimension. Any loops
                    // GetBySameByPosition already took for it are then absent from later entries.
                    if (!hasRightOpenings || ps != PositionType.Bottom)
                        if (bySamePosition.Count > 0)
                        {
                            var preparedElements = ApplyVisibilityAndConvert(bySamePosition, searchDirection);

                            // Center positions go to the right line; other positions are decided
                            // by LeftOrRightConf.
                            PositionType PICK_LEFT_OR_RIGHT = PickLeftOrRight(ps);

                            var lineLeftOrRight = PickLeftOrRightLine(topLine, bottomLine, PICK_LEFT_OR_RIGHT);

                            if (IN_ONE_LINE)
                            {
                                // Height chains close on the main element's top and bottom faces.
                                ReferenceArray referenceArray1 = GetReferenceArray(preparedElements, searchDirection, _mainElementTopBottom);

                                if (referenceArray1.Size > 2 ||
                                    (referenceArray1.Size == 2 && preparedElements[0].Faces.Count > 0 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT))
                                {
                                    Dimension resultDim1 = null;

                                    if (dt == null)
                                        resultDim1 = Doc.Create.NewDimension(View, lineLeftOrRight, referenceArray1);
                                    else
                                        resultDim1 = Doc.Create.NewDimension(View, lineLeftOrRight, referenceArray1, dt);
                                    if (resultDim1 != null)
                                    {
                                        var IdnentiyResultDim1 = new DimensionInfo(resultDim1, dimType,
                                        preparedElements.Select(x => x.OpeningOrHole).ToList(),
                                        PICK_LEFT_OR_RIGHT);

                                        // Any side other than Left is filed in the right list.
                                        if (PICK_LEFT_OR_RIGHT == PositionType.Left)
                                            leftDimensionsResult.Add(IdnentiyResultDim1);
                                        else
                                            rightDimensionsResult.Add(IdnentiyResultDim1);
                                    }
                                }

                            }
                            else
                            {
                                //each item own dimension
                                foreach (var item in preparedElements)
                                {
                                    if (item.OpeningOrHole != null)
                                    {
                                        var PICK_LEFT_OR_RIGHT_TO_CLOSER =
                                            PICK_LEFT_OR_RIGHT;

                                        // The side for each loop is chosen from
                                        // _mainElementLeftRight, while its references close on
                                        // _mainElementTopBottom; this is the mirror of the width
                                        // case.
                                        PICK_LEFT_OR_RIGHT_TO_CLOSER =
                                            item.PickLeftOrRightPossitionCloserToSides(View, _mainElementLeftRight, PICK_LEFT_OR_RIGHT);

                                        lineLeftOrRight = PickLeftOrRightLine(topLine, bottomLine, PICK_LEFT_OR_RIGHT_TO_CLOSER);

                                        ReferenceArray referenceArray2 =
                                            GetReferenceArray(new List<OpeningHoleAndFaces>()
                                        { item }, searchDirection, _mainElementTopBottom);

                                        if (referenceArray2.Size > 2 ||
                                   (referenceArray2.Size == 2 && preparedElements[0].Faces.Count > 0 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT))
                                        {
                                            Dimension resultDim2 = null;

                                            if (dt == null)
                                                resultDim2 = Doc.Create.NewDimension(View, lineLeftOrRight, referenceArray2);
                                            else
                                                resultDim2 = Doc.Create.NewDimension(View, lineLeftOrRight, referenceArray2, dt);

                                            if (resultDim2 != null)
                                            {
                                                var IdnentiyResultDim2 = new DimensionInfo(resultDim2, dimType,
                                                    new List<ClosedFaceLoop>() { item.OpeningOrHole },
                                                    PICK_LEFT_OR_RIGHT_TO_CLOSER);

                                                if (PICK_LEFT_OR_RIGHT_TO_CLOSER == PositionType.Left)
                                                    leftDimensionsResult.Add(IdnentiyResultDim2);
                                                else
                                                    rightDimensionsResult.Add(IdnentiyResultDim2);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                }
            }

            }
            catch { }

            // Same reversal as for widths: the last-created dimension comes first in each list.
            leftDimensionsResult.Reverse();
            rightDimensionsResult.Reverse();

            value = new DimensionsPair(leftDimensionsResult,
                     rightDimensionsResult);

            return value;
        }

        /// <summary>
        /// Collects the virtual loops whose Position shares any flag with ps and removes them from
        /// _virtualOpenings. Example: ps Bottom claims a loop at Bottom|Left, and a later Left
        /// entry no longer sees it. On an exception, the loops gathered so far are returned.
        /// </summary>
        List<ClosedFaceLoop> GetBySameByPosition(PositionType ps)
        {
            List<ClosedFaceLoop> bySamePosition = new List<ClosedFaceLoop>();
            try
            {
                List<ClosedFaceLoop> founded = new List<ClosedFaceLoop>();

                Func<PositionType, PositionType, bool> checker = (cutPosition, neededPosition) =>
                neededPosition.HasCommonFlags(cutPosition);

                if (_config.Settings.PositioningRule == DimensionPositioningRules.CutOpeningHole)
                {
                    foreach (var vo in _virtualOpenings)
                    {
                        if (checker(vo.CutInfo.Position, ps))
                        {
                            founded.Add(vo);
                        }
                    }
                }
                else
                {
                    founded = _virtualOpenings.FindAll(x => checker(x.CutInfo.Position, ps));
                }

                if (founded.Count > 0)
                {
                    // Removal runs over the separate founded list, so _virtualOpenings is never
                    // changed while it is being enumerated.
                    foreach (var f in founded)
                    {
                        bySamePosition.Add(f);
                        _virtualOpenings.Remove(f);
                    }
                }

            }
            catch { }
            return bySamePosition;
        }

        /// <summary>
        /// Returns Bottom for any Center position and otherwise defers to TopOrBottomConf; if that
        /// call throws, Top is returned.
        /// </summary>
        PositionType PickTopOrBottom(PositionType position)
        {
            PositionType value = PositionType.Top;
            try
            {
                if (position.Is(PositionType.Center))
                    return PositionType.Bottom;

                return _config.TopOrBottomConf.PickTopOrBottomLeftOrRight(position);

            }
            catch { }
            return value;

        }

        /// <summary>
        /// Returns Right for Center, otherwise LeftOrRightConf's choice, and Left if that call
        /// throws.
        /// </summary>
        PositionType PickLeftOrRight(PositionType position)
        {
            PositionType value = PositionType.Left;

            try
            {
                if (position.Is(PositionType.Center))
                    return PositionType.Right;

                return _config.LeftOrRightConf.PickTopOrBottomLeftOrRight(position);

            }
            catch { }
            return value;
        }

        /// <summary>
        /// Keeps the loops that the visibility filter allows and pairs each with its own faces,
        /// preserving their order.
        /// </summary>
        List<OpeningHoleAndFaces> ApplyVisibilityAndConvert(List<ClosedFaceLoop> closedLoops,
            XYZ searchDirection)
        {
            List<OpeningHoleAndFaces> value = new List<OpeningHoleAndFaces>();

            var filterBy = closedLoops
               .FindAll(x => _visibilityFilter.Allow(x));

            foreach (var l in filterBy)
            {
                var openingAndFaces = new OpeningHoleAndFaces(l, l.Faces);
                value.Add(openingAndFaces);
            }
            return value;
        }

        /// <summary>
        /// Builds a dimension's references in three steps. First, the end points of the extreme
        /// edges of every face of the given loops. Second, qualifying cylindrical faces. Last, the
        /// first two entries of maineElementSides. Points are compared after projection onto a line
        /// along searchDirection, so each position along the dimension is referenced once. A null
        /// or empty maineElementSides makes First throw, and the empty array is returned.
        /// </summary>
        ReferenceArray GetReferenceArray(List<OpeningHoleAndFaces> openingsAndHoles, XYZ searchDirection
    , List<FaceAndReference> maineElementSides = null)
        {

            ReferenceArray referenceArray = new ReferenceArray();
            try
            {


                // Without a transform on _h, points are used as they are.
                Transform transform = _h.T ?? Transform.Identity;

                List<Face> facesForEachLoop = new List<Face>();

                List<FaceAndReference> faceAndReferences = new List<FaceAndReference>();

                foreach (var o in openingsAndHoles)
                {
                    // Loops without faces or without an opening contribute nothing.
                    if (o.Faces != null && o.OpeningOrHole != null)
                    {
                        facesForEachLoop.AddRange(o.Faces.Select(x => x.Face));
                        faceAndReferences.AddRange(o.Faces);
                    }
                }

                // One finder serves all faces; its AllEdges is replaced for each face below.
                EdgeFinder try_1 =
                    new EdgeFinder(View, transform, facesForEachLoop,
                    true, searchDirection);

                // The first and last entries give the outer planes. Points lying on either plane
                // are skipped, because those faces are appended as references at the end.
                var repo = maineElementSides.First();
                var repo2 = maineElementSides.Last();

                Plane mainElementFacePlaneFromLeftOrFromBottom
                = repo.GetPlane();

                Plane mainElementFacePlaneFromRightOrFromTop
                    = repo2.GetPlane();

                bool vertical = false;

                // first is true only while the first face is handled, and it is never true when
                // there is a single face.
                bool first = true;

                bool notHorizontalFaceIsPassed = false;
                if (facesForEachLoop.Count == 1)
                {
                    first = false;
                }

                // Projected positions that are already referenced, used to drop duplicates.
                List<XYZ> gof = new List<XYZ>();

                // Projecting onto an unbound line through the origin along searchDirection reduces
                // each point to its position along the dimension.
                var lineToProject =
                    LineUtils.NewLineUnbound(XYZ.Zero, searchDirection);

                int counterIterated = 1;

                foreach (var item in faceAndReferences)
                {
                    try
                    {
                        // A cylindrical face adds its own reference when its first arc's vector is
                        // perpendicular to searchDirection and its axis is parallel to the view
                        // direction. Errors here are ignored, and the edge scan below still runs
                        // for this face.
                        if (item.Face is CylindricalFace)
                        {
                            var crf = FaceUtils.GetEdges(item.Face);
                            List<Arc> arcs = new List<Arc>();
                            foreach (var cur in crf)
                            {
                                var curv = cur.AsCurve();
                                if (curv != null && curv is Arc)
                                {
                                    arcs.Add(curv as Arc);
                                }
                            }

                            if (arcs.Count > 0)
                            {
                                var v = arcs[0].GetVectorOfCurve();

                                if (searchDirection.IsVectorsPerpendicular(v))
                                    if (((item.Face as CylindricalFace).Axis)
                                        .IsVectorsEqualAnySide(View.ViewDirection))
                                    {
                                        referenceArray.Append(item.Reference);
                                    }
                            }

                        }
                    }
                    catch { }


                    EdgeFinder finder = try_1;

                    finder.AllEdges = FaceUtils.GetEdges(item.Face);

                    Edge edgeOutFirst = null;

                    Edge edgeOutSecond = null;

                    // Gets the two edges that GetMostDistantEdges picks for this face; if either
                    // is missing, the face adds no end points.
                    finder.GetMostDistantEdges(ref edgeOutFirst, ref edgeOutSecond);

                    if (edgeOutFirst != null && edgeOutSecond != null)
                    {
                        // Swaps the pair when the vector between their start points runs against
                        // searchDirection, so the pair has a fixed order along it.
                        if (edgeOutFirst.Evaluate(0).GetVector(edgeOutSecond.Evaluate(0))
                            .DotProduct(searchDirection) < 0)
                        {
                            var tmpFirstEdgeOutFirst = edgeOutFirst;
                            edgeOutFirst = edgeOutSecond;
                            edgeOutSecond = tmpFirstEdgeOutFirst;
                        }


                        // Start and end of both edges are tried, so a slanted edge can contribute
                        // two distinct positions.
                        var oep1 = edgeOutFirst.Evaluate(0D);
                        var oep2 = edgeOutSecond.Evaluate(0D);
                        var oep1_2 = edgeOutFirst.Evaluate(1D);
                        var oep2_2 = edgeOutSecond.Evaluate(1D);

                        var e1p = lineToProject.GetPointProjected(transform.OfPoint(oep1));
                        var e2p = lineToProject.GetPointProjected(transform.OfPoint(oep2));
                        var e1p2 = lineToProject.GetPointProjected(transform.OfPoint(oep1_2));
                        var e2p2 = lineToProject.GetPointProjected(transform.OfPoint(oep2_2));

                        // Comparing the distance with zero through IsDoublesEqual tests, within
                        // tolerance, whether a projected point lies on a main element plane.
                        bool e1pPOSCAHQCH1 = DoubleUtilities.IsDoublesEqual(0,
                          mainElementFacePlaneFromRightOrFromTop.PointProjectionOnPlane(e1p).DistanceTo(e1p));

                        bool e2pPOSCAHQCH1 = DoubleUtilities.IsDoublesEqual(0,
                          mainElementFacePlaneFromRightOrFromTop.PointProjectionOnPlane(e2p).DistanceTo(e2p));

                        bool e1pPOSCAHQCH2 = DoubleUtilities.IsDoublesEqual(0,
                         mainElementFacePlaneFromLeftOrFromBottom.PointProjectionOnPlane(e1p).DistanceTo(e1p));

                        bool e2pPOSCAHQCH2 = DoubleUtilities.IsDoublesEqual(0,
                          mainElementFacePlaneFromLeftOrFromBottom.PointProjectionOnPlane(e2p).DistanceTo(e2p));


                        bool e1pPOSCAHQCH1_2 = DoubleUtilities.IsDoublesEqual(0,
                          mainElementFacePlaneFromRightOrFromTop.PointProjectionOnPlane(e1p2).DistanceTo(e1p2));

                        bool e2pPOSCAHQCH1_2 = DoubleUtilities.IsDoublesEqual(0,
                         mainElementFacePlaneFromRightOrFromTop.PointProjectionOnPlane(e2p2).DistanceTo(e2p2));

                        bool e1pPOSCAHQCH2_2 = DoubleUtilities.IsDoublesEqual(0,
                        mainElementFacePlaneFromLeftOrFromBottom.PointProjectionOnPlane(e1p2).DistanceTo(e1p2));

                        bool e2pPOSCAHQCH2_2 = DoubleUtilities.IsDoublesEqual(0,
                        mainElementFacePlaneFromLeftOrFromBottom.PointProjectionOnPlane(e2p2).DistanceTo(e2p2));

                        // An end point is referenced only if it is on neither main plane, its
                        // position is new, and CheckForStairsSituation accepts it. Example: sides
                        // at 0 and 1000, and a cut from 200 to 800 whose edges run across the
                        // dimension. Both ends of the first edge project to 200, so only one is
                        // kept; the same happens at 800. With the sides added, the chain reads 0,
                        // 200, 800, 1000.
                        if (!e1pPOSCAHQCH1 && !e1pPOSCAHQCH2
                            && !gof.Any(x => x.IsAlmostEqualTo(e1p))
                            && EdgeDimensions.CheckForStairsSituation(vertical, oep1, facesForEachLoop, item.Face, View.Document,
                            perpendicularDirToDimension, transform, first, notHorizontalFaceIsPassed))
                        {
                            referenceArray.Append(edgeOutFirst.GetEndPointReference(0));
                            gof.Add(e1p);
                        }
                        if (!e2pPOSCAHQCH1 && !e2pPOSCAHQCH2
                            && !gof.Any(x => x.IsAlmostEqualTo(e2p))
                            && EdgeDimensions.CheckForStairsSituation(vertical, oep2, facesForEachLoop, item.Face, View.Document,
                            perpendicularDirToDimension, transform, first, notHorizontalFaceIsPassed))
                        {

                            referenceArray.Append(edgeOutSecond.GetEndPointReference(0));
                            gof.Add(e2p);
                        }

                        // End points at parameter 1 pass the same tests and share gof, so a
                        // position already used at parameter 0 is not repeated.
                        if (!e1pPOSCAHQCH1_2 && !e1pPOSCAHQCH2_2
                           && !gof.Any(x => x.IsAlmostEqualTo(e1p2))
                           && EdgeDimensions.CheckForStairsSituation(vertical, oep1_2, facesForEachLoop, item.Face, View.Document,
                            perpendicularDirToDimension, transform, first, notHorizontalFaceIsPassed))
                        {
                            referenceArray.Append(edgeOutFirst.GetEndPointReference(1));
                            gof.Add(e1p2);
                        }
                        if (!e2pPOSCAHQCH1_2 && !e2pPOSCAHQCH2_2
                            && !gof.Any(x => x.IsAlmostEqualTo(e2p2))
                            && EdgeDimensions.CheckForStairsSituation(vertical, oep2_2, facesForEachLoop, item.Face, View.Document,
                            perpendicularDirToDimension, transform, first, notHorizontalFaceIsPassed))
                        {

                            referenceArray.Append(edgeOutSecond.GetEndPointReference(1));
                            gof.Add(e2p2);

                        }
                    }

                    counterIterated++;
                    // counterIterated starts at 1 and becomes 2 after the first face, so this flag
                    // is true only while the second face is handled and false from the third face
                    // on.
                    notHorizontalFaceIsPassed = counterIterated == 2;
                    first = false;
                }
                // The two main element faces close the chain only when at least one loop reference
                // was found. An empty array then fails the size test in the callers.
                if (referenceArray.Size > 0)
                {
                    referenceArray.Append(maineElementSides[0].Reference);
                    referenceArray.Append(maineElementSides[1].Reference);
                }
            }
            catch { }
            // An exception midway returns the references gathered up to that point.
            return referenceArray;
        }
    }
}
