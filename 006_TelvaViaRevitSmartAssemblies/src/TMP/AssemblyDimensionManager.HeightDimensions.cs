/*
 * Builds the vertical dimensions, measured along the view's up direction, that sit on the left or
 * right side of an assembly section view. CreateSIDEDimensions puts an unbound dimension line
 * beside the outermost geometry, reading the outermost points from a cache when it can and
 * computing them otherwise, then moves that line out by an offset taken from the frame settings.
 * It gets the main element's faces along the up direction as an ordered priority list, and its
 * first and last entries become the total-height references. The Default positioning rule hands
 * the work to OlderTopLeftMethod; any other rule walks the enabled priority items, has helper
 * managers dimension against two side lines, and gathers the results into one DimensionsPair. Most
 * steps swallow their exceptions, so the caller gets whatever was built before a failure.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using Castle.Core.Internal;

using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Linq;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.Cache;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using TelvaVia.Revit.SmartTags;
using TelvaVia.WorkshopDrawings;
using PositionType = TelvaVia.WorkshopDrawings.TextNote.PositionType;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// measureFromSide picks the side: 0 measures to the left (negated RightDirection) and 1 to
        /// the right. The out parameters line and priority are set before any step that can throw,
        /// so the caller still gets a line and a list even when the method returns early or fails.
        /// </summary>
        private DimensionsPair CreateSIDEDimensions(
            AssemblyViewConfigItem viewConfig,
            ViewSection view,
            List<Element> elements,
            Element mainElement,
            double distanceFromElementFactor,
            List<DimensionInfo> createdTopOrBottomDimensions,
            PositionVectors pv,
            int measureFromSide,
            out Line line,
            out List<FaceAndReference> priority,
            List<FaceAndReference> priorityLeftRight,
            SmartAssmebliesMostDistantPointsInViewCache mostDistantPointsCache)
        {
            // The result starts empty and is filled step by step; the outer catch returns it in
            // whatever state it has reached.
            var dimensionsPair = new DimensionsPair();
            line = null;
            // An empty list rather than null, so the caller can read priority even when face
            // lookup fails before it is reassigned.
            priority = new List<FaceAndReference>();

            try
            {

                // The assembly location line supplies the two end points that the dimension line
                // is measured from.
                var assemblyLocationLine = AssmeblyHostUtilities.GetAssemblyLocationLine(mainElement, view);

                // End point index measureFromSide is the measuring side's start point, and it is
                // passed to the fallback point search below.
                var assemblyLocationLineStartPoint = CurveUtils.GetEndPoint(assemblyLocationLine, measureFromSide);
                // (measureFromSide + 1) % 2 selects the other end point: side 0 takes end 1 and
                // side 1 takes end 0. This point is the first anchor for the dimension line.
                var oldStyleDimensionLineStartPoint = CurveUtils.GetEndPoint(assemblyLocationLine, (measureFromSide + 1) % 2);

                // far starts at the same point and is replaced by the second outermost point
                // whenever the cache or the fallback search supplies one.
                var far = oldStyleDimensionLineStartPoint;

                // The offset vector points away from the element on the measured side: -Right for
                // side 0 and +Right for side 1.
                var measureFromSideVector = view.RightDirection.Negate();
                if (measureFromSide == 1)
                {
                    measureFromSideVector = view.RightDirection;
                }

                // Height dimensions run along the view's up direction, so every dimension line
                // built here is vertical in the view.
                var lineDirection = view.UpDirection;

                // Fallback line, offset by the raw distance factor; it stays in use if the refined
                // point lookup below throws.
                line = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromElementFactor, lineDirection);

                try
                {
                    if (measureFromSide == 0)
                    {
                        // The cache returns the two extreme points in the given direction. When
                        // the cache is null, the ?. call is skipped and both points keep their
                        // earlier values.
                        mostDistantPointsCache?.GetMostDistantPoints(view.RightDirection.Negate(), out oldStyleDimensionLineStartPoint, out far);

                        // The costlier geometry search runs only when there is no cache or the
                        // cache gave back a null point.
                        if (mostDistantPointsCache is null || oldStyleDimensionLineStartPoint is null || far is null)
                        {
                            // Searches the elements' solids and faces for the point farthest in
                            // the given direction, using the location line start as reference, and
                            // writes the opposite extreme into far.
                            oldStyleDimensionLineStartPoint = SmartAssembliesCachedCalculations.GetPointToPushDimensionLineFromOLD(out far, elements, view, _cp.h.T, _cp.h.Faces,
                                view.RightDirection.Negate(), assemblyLocationLineStartPoint, null, view.RightDirection);
                        }
                    }
                    else
                    {
                        // Same lookup as the left-side branch, only in +Right direction.
                        mostDistantPointsCache?.GetMostDistantPoints(view.RightDirection, out oldStyleDimensionLineStartPoint, out far);

                        if (mostDistantPointsCache is null || oldStyleDimensionLineStartPoint is null || far is null)
                        {
                            oldStyleDimensionLineStartPoint = SmartAssembliesCachedCalculations.GetPointToPushDimensionLineFromOLD(out far, elements, view, _cp.h.T, _cp.h.Faces,
                                view.RightDirection, assemblyLocationLineStartPoint, null, view.RightDirection);
                        }
                    }

                    // Rebuilds the line at the refined outermost point, still using the raw
                    // distance factor until a frame distance is known.
                    line = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromElementFactor, lineDirection);
                }
                catch { }

                // Planar faces of the main element that bound it along the up direction; they feed
                // the priority lookup and the HostedMassesHeight call.
                var planarFaces = FacesUtilities.GetPlanarFacesByDirection(view, mainElement, lineDirection, _cp.h);

                // The ordered face list drives every reference choice below. If it comes back
                // empty, First() on the next lines throws and the outer catch returns the empty
                // pair.
                priority = GetPriorityByDirection(view.Document, _cp.h.T, _cp.h.Faces, planarFaces, lineDirection, _cp.FrontCuttingPlanes);

                // One dimension type is shared by all non-total dimensions in this method.
                var dimensionType = _settings.CommonDimensionType.GetDimensionType(view.Document);

                // Two references, the first and last priority faces, span the full height; they
                // are used for the frame distance and for the total-height dimension.
                var references = new ReferenceArray();
                references.Append(priority.First().Reference);
                references.Append(priority.Last().Reference);

                // Stays 0 if the frame distance cannot be computed. A line rebuilt with 0 would
                // sit directly on the outermost point.
                double distanceFromFrame = 0;
                try
                {
                    // The frame config turns the distance factor into an actual offset, using the
                    // dimension type, view and trial line.
                    distanceFromFrame = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document, dimensionType, view, line, references, distanceFromElementFactor);

                    line = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromFrame, lineDirection);
                }
                catch { }

                // The Star rule makes both side lines in the side-0 pass (dimensionLine01 and
                // dimensionLine02 below), so the side-1 call ends here with an empty pair.
                if (measureFromSide == 1 && _config.Settings.PositioningRule == DimensionPositioningRules.Star)
                {
                    return dimensionsPair;
                }

                // Default keeps the single-side layout from OlderTopLeftMethod; every other rule
                // uses the priority-driven loop in the else branch.
                if (_config.Settings.PositioningRule == DimensionPositioningRules.Default)
                {
                    // line and distanceFromFrame are passed by ref, so OlderTopLeftMethod may move
                    // the line the caller receives.
                    OlderTopLeftMethod(_cp.h, view, elements, mainElement, distanceFromElementFactor, createdTopOrBottomDimensions, pv, measureFromSide, dimensionsPair, measureFromSideVector, _cp.h.T, lineDirection, ref line, priority, planarFaces, dimensionType, ref distanceFromFrame, oldStyleDimensionLineStartPoint);

                }
                else
                {
                    // These two lines stay null if the block below throws, and the helpers that
                    // get them then receive null lines.
                    Line dimensionLine01 = null;
                    Line dimensionLine02 = null;
                    
                    try
                    {
                        // Recomputed with the same inputs as before, so the value matches the
                        // earlier result unless that earlier call failed.
                        distanceFromFrame = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document, dimensionType, view, line, references, distanceFromElementFactor);

                        try
                        {
                            line = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromFrame, lineDirection);
                        }
                        catch { }


                        // From here on the extreme points always come from the -Right lookup,
                        // whatever measureFromSide is.
                        mostDistantPointsCache?.GetMostDistantPoints(view.RightDirection.Negate(), out oldStyleDimensionLineStartPoint, out far);

                        // Without cached points, the left and right extremes are found by two
                        // separate searches, each followed by the line it anchors.
                        if (mostDistantPointsCache is null || oldStyleDimensionLineStartPoint is null || far is null)
                        {
                            oldStyleDimensionLineStartPoint = SmartAssembliesCachedCalculations.GetPointToPushDimensionLineFromOLD(out far, elements, view, _cp.h.T, _cp.h.Faces,
                                view.RightDirection.Negate(), assemblyLocationLineStartPoint, null, view.RightDirection);

                            // dimensionLine01 sits beyond the left extreme, shifted by
                            // measureFromSideVector times the frame distance.
                            dimensionLine01 = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromFrame, lineDirection);

                            // Second search in +Right direction; it overwrites
                            // oldStyleDimensionLineStartPoint, which from here on holds the right
                            // extreme.
                            oldStyleDimensionLineStartPoint = SmartAssembliesCachedCalculations.GetPointToPushDimensionLineFromOLD(out far, elements, view, _cp.h.T, _cp.h.Faces,
                                view.RightDirection, assemblyLocationLineStartPoint, null, view.RightDirection);

                            // dimensionLine02 goes the opposite way from dimensionLine01. For side
                            // 0 the vector is -Right, so its negation pushes this line out past
                            // the right extreme.
                            dimensionLine02 = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector.Negate() * distanceFromFrame, lineDirection);
                        }
                        else
                        {
                            // With cached points, the left extreme anchors dimensionLine01 and
                            // far, the opposite extreme, anchors dimensionLine02.
                            dimensionLine01 = LineUtils.NewLineUnbound(oldStyleDimensionLineStartPoint + measureFromSideVector * distanceFromFrame, lineDirection);

                            dimensionLine02 = LineUtils.NewLineUnbound(far + measureFromSideVector.Negate() * distanceFromFrame, lineDirection);
                        }
                    }
                    catch { }

                    // Items are handled in configured priority order. Inside this switch, continue
                    // skips to the next item rather than leaving the switch.
                    foreach (var priorityItem in GetPriority())
                    {
                        if (!priorityItem.OnOff) continue;

                        switch (priorityItem.Item)
                        {
                            // Adds a rebar entry with no Dimension object to each side, marked
                            // Top.
                            case DimensionableItemType.Rebor:
                                dimensionsPair.TopOrLeftDimensions.Add(
                                    new DimensionInfo(null, DimensioningType.Rebar,
                                        PositionType.Top));
                                dimensionsPair.BottomOrRightDimensions.Add(
                                    new DimensionInfo(null, DimensioningType.Rebar,
                                        PositionType.Top));
                                break;

                            case DimensionableItemType.SmartDimensions:

                                // Smart-dimension entries are added only when the smart
                                // configuration is on. The hosted steel and concrete cases below
                                // do the reverse and run only when it is off.
                                if (!_settings.SmartDimensionSettings.UseSmartDimensionCofiguration) continue;

                                dimensionsPair.TopOrLeftDimensions.Add(
                                    new DimensionInfo(null, DimensioningType.SmartDimensions,
                                        PositionType.Top));
                                dimensionsPair.BottomOrRightDimensions.Add(
                                    new DimensionInfo(null, DimensioningType.SmartDimensions,
                                        PositionType.Top));
                                break;

                            // Failures in the steel, concrete and combined hosted-mass cases are
                            // caught per item, so the loop goes on to the next item.
                            case DimensionableItemType.HostedMassesHeightSteel:

                                try
                                {
                                    if (!_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                                    {
                                        // Refresh() is called before each hosted-mass helper.
                                        Refresh();

                                        // A fresh two-entry list of the outer priority faces is
                                        // built, so RemoveOneReference can trim it without
                                        // touching priority itself.
                                        var dimensionReferences = new List<FaceAndReference>();
                                        dimensionReferences.Add(priority.First());
                                        dimensionReferences.Add(priority.Last());

                                        // Builds height dimensions for hosted steel masses on both
                                        // side lines, filtered by the steel visibility filter.
                                        var hostedmassesHeight = CastInsDetailSectionHeightBothSides(_cp.h, view, elements, mainElement, _cp.h.T, lineDirection, dimensionType,
                                            dimensionLine01, dimensionLine02, dimensionReferences, pv, StructuralMaterialType.Steel, _visibilityFilterForHostedSteel);

                                        // With the single-host-side option, one host reference is
                                        // removed from the dimensions just created.
                                        if (priorityItem.CreateDimensionWithSingleHostSideReference)
                                        {
                                            RemoveOneReference(hostedmassesHeight, dimensionReferences);
                                        }

                                        dimensionsPair.TopOrLeftDimensions.AddRange(hostedmassesHeight.TopOrLeftDimensions);
                                        dimensionsPair.BottomOrRightDimensions.AddRange(hostedmassesHeight.BottomOrRightDimensions);
                                    }
                                }
                                catch
                                {
                                    // ignored
                                }
                                break;
                            // Same as the steel case, using the concrete material type and the
                            // concrete visibility filter.
                            case DimensionableItemType.HostedMassesHeightConcrete:

                                try
                                {
                                    if (!_settings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                                    {
                                        Refresh();

                                        var dimensionReferences = new List<FaceAndReference>();
                                        dimensionReferences.Add(priority.First());
                                        dimensionReferences.Add(priority.Last());

                                        var hostedmassesHeight = CastInsDetailSectionHeightBothSides(_cp.h, view, elements, mainElement, _cp.h.T, lineDirection,
                                            dimensionType, dimensionLine01, dimensionLine02,
                                            dimensionReferences, pv, StructuralMaterialType.Concrete, _visibilityFilterForHostedConcrete);

                                        if (priorityItem.CreateDimensionWithSingleHostSideReference)
                                        {
                                            RemoveOneReference(hostedmassesHeight, dimensionReferences);
                                        }

                                        dimensionsPair.TopOrLeftDimensions.AddRange(hostedmassesHeight
                                            .TopOrLeftDimensions);
                                        dimensionsPair.BottomOrRightDimensions.AddRange(hostedmassesHeight
                                            .BottomOrRightDimensions);
                                    }

                                }
                                catch
                                {
                                    // ignored
                                }

                                break;
                            // Unlike the steel-only and concrete-only cases, this one does not
                            // check the smart configuration.
                            case DimensionableItemType.HostedMassesHeightSteelAndConcrete:

                                try
                                {
                                    Refresh();

                                    var dimensionReferences = new List<FaceAndReference>();
                                    dimensionReferences.Add(priority.First());
                                    dimensionReferences.Add(priority.Last());

                                    // Takes both visibility filters. The last argument tells the
                                    // helper whether this pass measures the left side
                                    // (measureFromSide == 0).
                                    var hostedmassesHeight =
                                        HostedMassesHeight(_cp.h, view, elements, mainElement, _cp.h.T,
                                            lineDirection, planarFaces, dimensionType,
                                            dimensionLine01, dimensionLine02, dimensionReferences, pv,
                                            _visibilityFilterForHostedSteel, _visibilityFilterForHostedConcrete,
                                            true, measureFromSide == 0);

                                    dimensionsPair.TopOrLeftDimensions.AddRange(hostedmassesHeight.TopOrLeftDimensions);
                                    dimensionsPair.BottomOrRightDimensions.AddRange(hostedmassesHeight.BottomOrRightDimensions);

                                    // Hosted solids are dimensioned next, using the same two
                                    // references and side lines, and added after the mass
                                    // dimensions.
                                    var hostedSolidHeight = HostedSolidHeight(_cp.h, view, elements, mainElement,
                                        _cp.h.T, lineDirection, dimensionType, dimensionReferences, dimensionLine01, dimensionLine02, pv,
                                        _visibilityFilterForHostedSteel, _visibilityFilterForHostedConcrete);

                                    dimensionsPair.TopOrLeftDimensions.AddRange(hostedSolidHeight.TopOrLeftDimensions);
                                    dimensionsPair.BottomOrRightDimensions.AddRange(hostedSolidHeight
                                        .BottomOrRightDimensions);
                                }
                                catch
                                {
                                    // ignored
                                }

                                break;

                            case DimensionableItemType.GravityPointSize:

                                // Skipped when the view config hides the gravity point.
                                if (!viewConfig.GravityPointIsVisible) continue;

                                // This helper appends straight into the two result lists instead
                                // of returning a pair.
                                CreateGravityPointHeightDimension(view, elements, mainElement, pv, priority,
                                    lineDirection, dimensionType, dimensionLine01, dimensionLine02,
                                    dimensionsPair.TopOrLeftDimensions, dimensionsPair.BottomOrRightDimensions);

                                break;
                            case DimensionableItemType.GridSize:

                                // Grid dimensions are made only when the view config says grids
                                // can be inserted.
                                if(!viewConfig.IsGridsInsertable()) continue;

                                CreateGridHeightDimension(view, mainElement, pv, priority, lineDirection, dimensionType,
                                    dimensionLine01, dimensionLine02,
                                    dimensionsPair.TopOrLeftDimensions, dimensionsPair.BottomOrRightDimensions);

                                break;
                            // Size and position share one manager; priorityItem.Item tells it
                            // which one to make. Exceptions here are not caught per item, so they
                            // end the loop through the outer catch.
                            case DimensionableItemType.HostedOpeningsAndHolesSize:
                            case DimensionableItemType.HostedOpeningsAndHolesPosition:

                                var openingAndHoleDimensionManager = new OpeningAndHolesDimensionManagerV2(_cp.h, _ec, priority, _visibilityFilterForGeometry, view, true, _config, dimensionType, priorityLeftRight);

                                var holesInfo = openingAndHoleDimensionManager.CreateHeight(mainElement, view, lineDirection, dimensionLine01, dimensionLine02, dimensionType, priorityItem.Item);

                                // Unlike the hosted-mass cases, the trimming here is passed the
                                // full priority list.
                                if (priorityItem.CreateDimensionWithSingleHostSideReference)
                                {
                                    RemoveOneReference(holesInfo, priority);
                                }

                                dimensionsPair.TopOrLeftDimensions.AddRange(holesInfo.TopOrLeftDimensions);
                                dimensionsPair.BottomOrRightDimensions.AddRange(holesInfo.BottomOrRightDimensions);

                                break;
                            case DimensionableItemType.TotalHostedElementsHeight:

                                // theSide decides which side the total dimension is placed on, and
                                // it can differ from the side this pass measures.
                                var theSide = measureFromSide;

                                // Under Star only the side-0 pass gets here, so an OnRightSide
                                // total is moved to side 1 to reach dimensionLine02.
                                if (_config.Settings.PositioningRule == DimensionPositioningRules.Star && _settings.TotalDimensionPosition == TotalDimensionPositioningRule.OnRightSide)
                                {
                                    theSide = 1;
                                }

                                // The total dimension is made only when the side matches the
                                // setting. Example: side 0 with OnRightSide outside Star fails
                                // both tests and the item is skipped.
                                if (!(theSide == 0 && _settings.TotalDimensionPosition == TotalDimensionPositioningRule.OnLeftSide) &&
                                    !(theSide == 1 && _settings.TotalDimensionPosition == TotalDimensionPositioningRule.OnRightSide))
                                {
                                    continue;
                                }

                                try
                                {
                                    // A left-side total uses the main line; a right-side total
                                    // uses dimensionLine02.
                                    var dimensionLineForTotalDimension = line;

                                    if (theSide == 1 && _settings.TotalDimensionPosition == TotalDimensionPositioningRule.OnRightSide)
                                    {
                                        dimensionLineForTotalDimension = dimensionLine02;
                                    }
                                    
                                    Dimension totalHeightDimension;
                                    var totalHeightDimensionType = _settings.TotalDimensionType.GetDimensionType(view.Document);

                                    // With no configured total dimension type, the overload
                                    // without a type is used.
                                    if (totalHeightDimensionType is null)
                                    {
                                        // The total spans the first and last priority faces, the
                                        // same references used for the frame distance.
                                        totalHeightDimension = mainElement.Document.Create.NewDimension(view, dimensionLineForTotalDimension, references);
                                    }
                                    else
                                    {
                                        totalHeightDimension = mainElement.Document.Create.NewDimension(view, dimensionLineForTotalDimension, references, totalHeightDimensionType);
                                    }

                                    if (totalHeightDimension is not null)
                                    {
                                        // OnLeftSide totals go to the left list as TopLeft; any
                                        // other placement goes to the right list as TopRigth.
                                        if (_settings.TotalDimensionPosition == TotalDimensionPositioningRule.OnLeftSide)
                                        {
                                            dimensionsPair.TopOrLeftDimensions.Add(new DimensionInfo(totalHeightDimension,
                                                DimensioningType.TotalHeight, new List<Element> { mainElement },
                                                PositionType.TopLeft));
                                        }
                                        else
                                        {
                                            dimensionsPair.BottomOrRightDimensions.Add(new DimensionInfo(totalHeightDimension,
                                                DimensioningType.TotalHeight, new List<Element> { mainElement },
                                                PositionType.TopRigth));
                                        }
                                    }

                                }
                                catch { }


                                break;
                            case DimensionableItemType.CutsHeight:
                            case DimensionableItemType.NotchesHeight:
                            case DimensionableItemType.CopesHeight:

                                // Cuts, notches and copes share one manager; priorityItem.Item
                                // picks the feature kind. As with openings, a failure here ends
                                // the loop through the outer catch.
                                var cutsDimensionManager = new CutsDimensionManager(_cp.h, view, dimensionType, _ec, priority, _visibilityFilterForGeometry, _config);
                                var cutsDimensionsPair = cutsDimensionManager.CreateHeightNoRule(mainElement, lineDirection, dimensionLine01, dimensionLine02,
                                    priorityItem.Item);

                                // Positions are set again after creation so that left entries read
                                // TopLeft and right entries read TopRigth.
                                cutsDimensionsPair.TopOrLeftDimensions.ForEach(x => x.Position = PositionType.TopLeft);
                                cutsDimensionsPair.BottomOrRightDimensions.ForEach(x => x.Position = PositionType.TopRigth);

                                dimensionsPair.TopOrLeftDimensions.AddRange(cutsDimensionsPair.TopOrLeftDimensions);
                                dimensionsPair.BottomOrRightDimensions.AddRange(cutsDimensionsPair.BottomOrRightDimensions);

                                break;

                        }
                    }

                    try
                    {
                        // When the total-height item is switched off, any TotalHeight entries in
                        // the lists, wherever they came from, are deleted from the document and
                        // removed. If no such item exists, Find returns null and the catch ignores
                        // the exception.
                        if (!GetPriority().Find(x => x.Item == DimensionableItemType.TotalHostedElementsHeight).OnOff)
                        {
                            // The dimensions are deleted from the document first, while the
                            // entries that hold them are still in the lists.
                            dimensionsPair.TopOrLeftDimensions.Where(x => x.DimensionType == DimensioningType.TotalHeight).ForEach(x => DocumentUtils.DeleteElement(view.Document, x.Dimension));
                            dimensionsPair.BottomOrRightDimensions.Where(x =>x.DimensionType == DimensioningType.TotalHeight).ForEach(x => DocumentUtils.DeleteElement(view.Document, x.Dimension));

                            dimensionsPair.TopOrLeftDimensions.RemoveAll(x => x.DimensionType == DimensioningType.TotalHeight);
                            dimensionsPair.BottomOrRightDimensions.RemoveAll(x => x.DimensionType == DimensioningType.TotalHeight);

                        }
                    }
                    catch { }
                }  
            }
            catch
            {
                // ignored
            }

            // Reached after success or after a swallowed failure; the pair may be partly filled.
            return dimensionsPair;
        }
    }
}
