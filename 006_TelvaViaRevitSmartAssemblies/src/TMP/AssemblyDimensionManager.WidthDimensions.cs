/*
 * Builds the horizontal (width) dimensions for an assembly section view, measured along the view's
 * right direction. The two extreme faces of the main element along that direction are found first
 * and become the reference pair for the overall width and for the dimension lines. Two unbound
 * dimension lines are then placed, one above and one below the element. Each enabled item in the
 * user's dimensioning priority list then adds its own dimensions to a top list and a bottom list.
 * When no extreme faces are found, dimensions are built from edges instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Geometry;
using TelvaVia.ElementUtils;
using TelvaVia.Linq;
using TelvaVia.Revit.SmartAssemblies.TMP;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartTags;
using TelvaVia.WorkshopDrawings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Castle.Core.Internal;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.Cache;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using DimensionInfo = TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionInfo;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// Returns the dimensions placed on or above the upper line and passes the lower ones out
        /// through createdBottomDimensions. It also passes out the extreme-face pair and both
        /// lines, so the caller can build on them. The whole body sits in a try with an empty
        /// catch, so any failure ends the method quietly. In that case it returns whatever was
        /// gathered up to that point, and the out lists may be empty or partial. topView only
        /// changes the origin and orientation vectors passed to the fallback point search.
        /// </summary>
        private List<DimensionInfo>
            CreateDetailSectionDimensionsWidth(AssemblyViewConfigItem viewConfig, ViewSection view,
                List<Element> elements, Element mainElement, double distanceFromElementFactor,
                out List<DimensionInfo> createdBottomDimensions, PositionVectors pv,
                out List<FaceAndReference> priority, out Line line, out Line bottomLine,
                SmartAssmebliesMostDistantPointsInViewCache mostDistantPointsCache, bool topView = false)
        {
            // Every out parameter is given a value before the try block, so the caller gets valid
            // values even if the first statement inside throws.
            priority = new List<FaceAndReference>();
            line = null;
            bottomLine = null;
            

            var createdTopDimensions = new List<DimensionInfo>();
            createdBottomDimensions = new List<DimensionInfo>();

            try
            {
                XYZ rDir = view.RightDirection;
                List<PlanarFace> planarFaces =
                    FacesUtilities.GetPlanarFacesByDirection(view, mainElement, rDir, _cp.h);

                DimensionType mainDimensionType = _settings.CommonDimensionType.GetDimensionType(view.Document);
                DimensionType totalDimensionType = _settings.TotalDimensionType.GetDimensionType(view.Document);
                // The start point of the assembly location line is the first anchor; the
                // provisional top line passes through it, shifted up by distanceFromElementFactor.
                XYZ location1 = CurveUtils.GetEndPoint(AssmeblyHostUtilities.GetAssemblyLocationLine(mainElement, view), 0);
                XYZ direction = view.UpDirection;
                line = LineUtils.NewLineUnbound(location1 + direction * distanceFromElementFactor, view.RightDirection);

                double dimensionDistanceFromFrame = 0;
                ReferenceArray referenceArray = new ReferenceArray();
                // Holds the two outermost faces or points along the right direction, first and
                // last; later steps use them as the width's end references.
                priority = GetPriorityByDirection(view.Document, _cp.h.T, _cp.h.Faces, planarFaces, rDir,
                    _cp.FrontCuttingPlanes);

                #region estimate bottom dimensions

                // The same extreme-pair search along the up direction; only the openings manager
                // uses this result, as its perpendicular reference.
                List<FaceAndReference> priority2 = GetPriorityByDirection(view.Document, _cp.h.T, _cp.h.Faces,
                    FacesUtilities.GetPlanarFacesByDirection(view, mainElement, view.UpDirection, _cp.h),
                    view.UpDirection, _cp.FrontCuttingPlanes);

                #endregion

                #region Estimate bottomLine

                // By default the fallback point search uses a zero origin and the right direction;
                // a top view swaps in the negated up vector and the view direction.
                XYZ ori = XYZ.Zero;
                XYZ sorientation = view.RightDirection;
                if (topView)
                {
                    ori = view.UpDirection.Negate();
                    sorientation = view.ViewDirection;
                }

                #endregion

                XYZ location2 = null;
                XYZ bottomLocation2 = null;
                // Uses cached extreme points along the up direction when a cache is supplied. With
                // no cache, or a cache miss that leaves either point null, the points are computed
                // below.
                mostDistantPointsCache?.GetMostDistantPoints(view.UpDirection, out location2, out bottomLocation2);

                if (location2 == null || bottomLocation2 == null)
                {
                    // location2 is the topmost point that the top line is pushed away from, and
                    // bottomLocation2 is the lowest point for the bottom line.
                    location2 = SmartAssembliesCachedCalculations.GetPointToPushDimensionLineFromOLD(out bottomLocation2,
                        elements, view, _cp.h.T, _cp.h.Faces,
                        view.UpDirection, location1, ori, sorientation);
                }

                if (priority.Count > 0)
                {
                    // The reference array holds only the outer pair of references; the TotalWidth
                    // case reuses it as the overall width dimension.
                    referenceArray.Append(priority.First().Reference);
                    referenceArray.Append(priority.Last().Reference);

                    // The offset from the frame is derived from the dimension type, the view and
                    // this reference pair. The top line is then rebuilt at that offset above
                    // location2.
                    dimensionDistanceFromFrame = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document,
                        mainDimensionType, view, line,
                        referenceArray, distanceFromElementFactor);

                    _cp.h.Refresh();
                    line = LineUtils.NewLineUnbound(location2 + direction * dimensionDistanceFromFrame,
                        view.RightDirection);
                }
                else
                {
                    try
                    {
                        if (mainDimensionType != null)
                        {
                            // Without extreme faces, the offset is the dimension type's snap
                            // distance multiplied by view scale and factor. For example, a snap
                            // distance of 0.02 at scale 50 with factor 2 gives 0.02 × 50 × 2 =
                            // 2.0. If mainDimensionType is null, the document's default linear
                            // dimension type is used instead.
                            dimensionDistanceFromFrame = DimensionsUtilities.GetDimensionSnapDistance(mainDimensionType) * view.Scale *
                                                         distanceFromElementFactor;
                        }
                        else
                        {
                            dimensionDistanceFromFrame = DimensionsUtilities.GetDimensionSnapDistance(
                                view.Document.GetElement(view.Document.GetDefaultElementTypeId(
                                    ElementTypeGroup.LinearDimensionType)) as DimensionType) * view.Scale *
                                                         distanceFromElementFactor;
                        }

                        // If anything in this block throws, the line stays at its provisional
                        // position from location1. dimensionDistanceFromFrame then stays at 0.
                        line = LineUtils.NewLineUnbound(
                            location2 + direction * dimensionDistanceFromFrame,
                            view.RightDirection);
                    }
                    catch
                    {
                    }
                }

                _cp.h.Refresh();

                // The bottom line mirrors the top one: it sits the same distance below
                // bottomLocation2. When the distance stayed 0, it passes through bottomLocation2
                // itself.
                XYZ bottomLocation1 = bottomLocation2;
                bottomLine = LineUtils.NewLineUnbound(
                    bottomLocation1 + direction.Negate() * dimensionDistanceFromFrame,
                    view.RightDirection);

                if (priority.Count > 0)
                {
                    // Items are handled in the order GetPriority returns them, which sets the
                    // order in which dimensions are added to both lists. Items that are switched
                    // off are skipped.
                    foreach (var w in GetPriority())
                    {
                        if (!w.OnOff)
                            continue;

                        switch (w.Item)
                        {
                            case DimensionableItemType.Assembly:
                                break;
                            case DimensionableItemType.Families:
                                break;
                            case DimensionableItemType.HostedSolid:
                                break;
                            case DimensionableItemType.HostedMass:
                                break;
                            case DimensionableItemType.VolumeMeasurement:
                                break;
                            case DimensionableItemType.Rebar:
                                // A Rebar entry adds a marker with no dimension to both lists. It
                                // records the item's place in the order without creating anything
                                // here.
                                createdTopDimensions.Add(new DimensionInfo(null, DimensioningType.Rebar));
                                createdBottomDimensions.Add(new DimensionInfo(null, DimensioningType.Rebar));
                                break;
                            case DimensionableItemType.CastInPlaceConcrete:
                                if (_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                                {
                                    // Inside the switch, continue moves on to the next priority
                                    // item in the foreach. With the smart configuration on, no
                                    // cast-in concrete width is created here.
                                    continue;
                                }

                                // Concrete hosted elements are dimensioned against the
                                // extreme-face pair and placed on the top or bottom line by the
                                // shared helper.
                                DimensionsPair castedWidth = CastInWidth(_cp.h, view, elements, mainElement, _cp.h.T,
                                    view.RightDirection, mainDimensionType, priority, line, bottomLine, pv,
                                    StructuralMaterialType.Concrete, _visibilityFilterForHostedConcrete);
                                if (w.CreateDimensionWithSingleHostSideReference)
                                {
                                    // With the single-host-side option set, one of the host's
                                    // outer references is dropped from the result, so the chain
                                    // ties to one side of the host only.
                                    RemoveOneReference(castedWidth, priority);
                                }

                                createdTopDimensions.AddRange(castedWidth.TopOrLeftDimensions);
                                createdBottomDimensions.AddRange(castedWidth.BottomOrRightDimensions);

                                break;
                            case DimensionableItemType.HoldesAndCuts:
                                // Holes and cuts contribute two sets: hosted masses first, then
                                // hosted solids. Both use the steel and concrete visibility
                                // filters.
                                DimensionsPair hostedMasses =
                                    HostedMassesWidth(_cp.h, view, elements, mainElement, _cp.h.T, view.RightDirection,
                                        mainDimensionType, priority, line, bottomLine, pv,
                                        _visibilityFilterForHostedSteel, _visibilityFilterForHostedConcrete);
                                createdTopDimensions.AddRange(hostedMasses.TopOrLeftDimensions);
                                createdBottomDimensions.AddRange(hostedMasses.BottomOrRightDimensions);
                                var hostedSolids = HostedSolidWidth(_cp.h, view, elements, mainElement, _cp.h.T,
                                    view.RightDirection, mainDimensionType, priority, line, bottomLine, pv,
                                    _visibilityFilterForHostedSteel, _visibilityFilterForHostedConcrete);
                                createdTopDimensions.AddRange(hostedSolids.TopOrLeftDimensions);
                                createdBottomDimensions.AddRange(hostedSolids.BottomOrRightDimensions);
                                break;
                            case DimensionableItemType.GravityPoint:

                                // The gravity point is dimensioned only when the view
                                // configuration shows it; the helper appends directly to both
                                // lists.
                                if (!viewConfig.GravityPointIsVisible)
                                    break;

                                CreateGravityPointWidthDimension(view, elements, mainElement, pv, priority,
                                    view.RightDirection, mainDimensionType, line, bottomLine, createdTopDimensions,
                                    createdBottomDimensions);
                                break;
                            case DimensionableItemType.SteelGrids:
                                // Grid dimensions are added only when the view configuration
                                // allows grids to be inserted.
                                if (!viewConfig.IsGridsInsertable())
                                    break;

                                CreateGridWidthDimension(view, mainElement, pv, priority, view.RightDirection,
                                    mainDimensionType, line, bottomLine, createdTopDimensions,
                                    createdBottomDimensions);
                                break;

                            case DimensionableItemType.EdgesAndFaces:
                                // Edges and faces use the same cast-in helper with the steel
                                // material and filter. This happens only when the smart
                                // configuration is off, because it takes over this item otherwise.
                                if (!_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                                {
                                    DimensionsPair edgesWidth = CastInWidth(_cp.h, view, elements, mainElement, _cp.h.T,
                                        view.RightDirection, mainDimensionType, priority, line, bottomLine, pv,
                                        StructuralMaterialType.Steel, _visibilityFilterForHostedSteel);
                                    if (w.CreateDimensionWithSingleHostSideReference)
                                    {
                                        RemoveOneReference(edgesWidth, priority);
                                    }

                                    createdTopDimensions.AddRange(edgesWidth.TopOrLeftDimensions);
                                    createdBottomDimensions.AddRange(edgesWidth.BottomOrRightDimensions);
                                }

                                break;

                            case DimensionableItemType.OpeningAndHoles:
                            case DimensionableItemType.Openings:
                                // A new openings manager is built for each matching item. It gets
                                // the horizontal extreme pair and the vertical pair, so openings
                                // can be measured from both. The item value tells it whether to
                                // handle openings, holes or both.
                                OpeningAndHolesDimensionManagerV2 openingAndHolesDimensionManager =
                                    new OpeningAndHolesDimensionManagerV2(_cp.h, _ec, priority,
                                        _visibilityFilterForGeometry,
                                        view,
                                        _config,
                                        mainDimensionType,
                                        priority2);
                                DimensionsPair openingsWidth = openingAndHolesDimensionManager.CreateWidth(mainElement,
                                    view, rDir, line,
                                    bottomLine, mainDimensionType, w.Item);
                                if (w.CreateDimensionWithSingleHostSideReference)
                                {
                                    RemoveOneReference(openingsWidth, priority);
                                }

                                createdTopDimensions.AddRange(openingsWidth.TopOrLeftDimensions);
                                createdBottomDimensions.AddRange(openingsWidth.BottomOrRightDimensions);
                                break;

                            case DimensionableItemType.TotalWidth:
                                // The overall width uses the outer reference pair. The position
                                // setting picks the top or bottom line, and the plain overload is
                                // used when no total dimension type is configured. If the
                                // reference array is empty, NewDimension is expected to fail, and
                                // the outer catch ends the method.
                                Dimension d;
                                if (totalDimensionType == null)
                                {
                                    if (_settings.TotalDimensionPosition ==
                                        TotalDimensionPositioningRule.PositionAboveAssembly)
                                    {
                                        d = mainElement.Document.Create.NewDimension(view, line, referenceArray);
                                    }
                                    else
                                    {
                                        d = mainElement.Document.Create.NewDimension(view, bottomLine, referenceArray);
                                    }
                                }
                                else
                                {
                                    if (_settings.TotalDimensionPosition ==
                                        TotalDimensionPositioningRule.PositionAboveAssembly)
                                    {
                                        d = mainElement.Document.Create.NewDimension(view, line, referenceArray,
                                            totalDimensionType);
                                    }
                                    else
                                    {
                                        d = mainElement.Document.Create.NewDimension(view, bottomLine, referenceArray,
                                            totalDimensionType);
                                    }
                                }

                                // Without a created dimension nothing is recorded. A dimension on
                                // the top line goes in the top list tagged UP, and one on the
                                // bottom line goes in the bottom list tagged BOTTOM.
                                if (d == null)
                                    break;

                                if (_settings.TotalDimensionPosition ==
                                    TotalDimensionPositioningRule.PositionAboveAssembly)
                                {
                                    createdTopDimensions.Add(new DimensionInfo(d, DimensioningType.TotalWidth,
                                        new List<Element>() { mainElement }, TextNote.PositionType.UP));
                                }
                                else
                                {
                                    createdBottomDimensions.Add(new DimensionInfo(d, DimensioningType.TotalWidth,
                                        new List<Element>() { mainElement }, TextNote.PositionType.BOTTOM));
                                }

                                break;

                            case DimensionableItemType.SmartDimensions:
                                if (_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                                {
                                    // Smart dimensions are only reserved here as null-dimension
                                    // markers in both lists when the smart configuration is on.
                                    createdTopDimensions.Add(new DimensionInfo(null, DimensioningType.SmartDimensions));
                                    createdBottomDimensions.Add(new DimensionInfo(null,
                                        DimensioningType.SmartDimensions));
                                }

                                break;

                            case DimensionableItemType.CUTS:
                            case DimensionableItemType.Chamfers:
                            case DimensionableItemType.Notches:
                                // Cuts, chamfers and notches share one manager. The item value
                                // selects which feature kind CreateWidth2 measures against the
                                // extreme pair.
                                DimensionSystem.HostedElements.CutsDimensionManager cutsWidth =
                                    new DimensionSystem.HostedElements.CutsDimensionManager(_cp.h, view, mainDimensionType, _ec,
                                        priority, _visibilityFilterForGeometry,
                                        _config);
                                DimensionsPair cuts =
                                    cutsWidth.CreateWidth2(mainElement, rDir, line, bottomLine,
                                        w.Item);
                                createdTopDimensions.AddRange(cuts.TopOrLeftDimensions);
                                createdBottomDimensions.AddRange(cuts.BottomOrRightDimensions);
                                break;
                        }
                    }
                    // If the TotalWidth priority entry is off, any TotalWidth dimensions in either
                    // list are deleted from the document. If the priority list has no TotalWidth
                    // entry, Find returns null and the outer catch ends the method.
                    if (!GetPriority().Find(x => x.Item == DimensionableItemType.TotalWidth).OnOff)
                    {
                        createdTopDimensions.Where(x=>x.DimensionType == DimensioningType.TotalWidth)
                            .ForEach(x=>view.Document.DeleteElement(x.Dimension));
                        createdTopDimensions.RemoveAll(x => x.DimensionType == DimensioningType.TotalHeight);
                        createdBottomDimensions.Where(x=>x.DimensionType == DimensioningType.TotalWidth)
                            .ForEach(x=>view.Document.DeleteElement(x.Dimension));
                        createdBottomDimensions.RemoveAll(x => x.DimensionType == DimensioningType.TotalHeight);
                    }
                    
                }
                else
                {
                    // The fallback for when no extreme faces were found builds dimensions from the
                    // element's edges, starting at location1. Because line is passed by ref, the
                    // helper may replace it with the line it actually used.
                    var add = CreateDimensionsByEdges(view, distanceFromElementFactor,
                        _cp.h.T, _cp.h.Faces, mainDimensionType,
                        location1, direction, ref line);

                    if (add != null && add.Count > 0)
                    {
                        foreach (var d in add)
                        {
                            createdTopDimensions.Add(new DimensionInfo(d, DimensioningType.CUSTOM));
                        }
                    }

                    //create smart dimension
                    if (_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                    {
                        // The smart-dimension markers are added here too, so later processing sees
                        // them even without extreme faces.
                        createdTopDimensions.Add(new DimensionInfo(null, DimensioningType.SmartDimensions));
                        createdBottomDimensions.Add(new DimensionInfo(null, DimensioningType.SmartDimensions));
                    }
                }
            }
            catch
            {
            }

            return createdTopDimensions;
        }


        /// <summary>
        /// Uses the priority list from settings when it holds at least one item. Otherwise it takes
        /// the default priority in reverse order. A null settings object or a null priority list
        /// also leads to the default.
        /// </summary>
        private List<PriorityItemOnOff<DimensionableItemType>> GetPriority()
        {
            if (_settings?.DimesnionPrioritys?.Priority != null && _settings.DimesnionPrioritys.Priority.Count > 0)
            {
                return _settings.DimesnionPrioritys.GetPriority();
            }
            else
            {
                var pr = DimensionableItemPrioritys.InitDefautPriority();
                pr.Reverse();
                return pr;
            }
        }

        /// <summary>
        /// Finds the two outermost points of the faces along searchDirection and turns each into a
        /// FaceAndReference. A planar face from allFacesByDirection that contains the point is used
        /// when one exists. Otherwise the reference is the end point of the edge the point came
        /// from. The result normally holds two entries, first then last. A failure leaves it empty,
        /// or with one entry if the failure comes after the first is added.
        /// </summary>
        public static List<FaceAndReference> GetPriorityByDirection(Document doc, Transform t, List<Face> allFaces,
            List<PlanarFace> allFacesByDirection, XYZ searchDirection,
            CuttingPlanes frontCuttingPlanes)
        {
            List<FaceAndReference> priority = new List<FaceAndReference>();

            try
            {
                TelvaVia.ElementUtils.StorageClasses.PointAndItem firstMdp;
                TelvaVia.ElementUtils.StorageClasses.PointAndItem lastMdp;

                // The final true argument and the cutting planes are passed to the distance search
                // unchanged. The first and last outputs are the extremes at the two ends of
                // searchDirection.
                EdgeUtilities.GetMostDistantPointsByDirection(doc, allFaces, searchDirection, t,
                    out firstMdp, out lastMdp, frontCuttingPlanes
                    , true);

                PlanarFace first =
                    allFacesByDirection.Find(x => PointUtils.IsPointOnFace(x, ConvertEdgeP(firstMdp.Point, t)));
                PlanarFace last =
                    allFacesByDirection.Find(x => PointUtils.IsPointOnFace(x, ConvertEdgeP(lastMdp.Point, t)));
                if (first != null)
                {
                    priority.Add(new FaceAndReference(first, t));
                }
                else
                {
                    // No direction-facing face holds the extreme point, for example at a slanted
                    // edge or a vertex. The edge's end-point reference stands in, so the pair
                    // still has two members.
                    priority.Add(new FaceAndReference(firstMdp.GetEndPointReference(), firstMdp));
                }

                if (last != null)
                {
                    priority.Add(new FaceAndReference(last, t));
                }
                else
                {
                    priority.Add(new FaceAndReference(lastMdp.GetEndPointReference(), lastMdp));
                }
            }
            catch
            {
            }

            // Callers read First() and Last() of this list, so with a single entry both ends of a
            // dimension would use the same reference.
            return priority;
        }
    }
}
