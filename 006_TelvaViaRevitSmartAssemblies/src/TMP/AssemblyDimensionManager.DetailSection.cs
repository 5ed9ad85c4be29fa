/*
 * Places all dimensions on an assembly detail section and returns them. Width dimensions come
 * first and supply the dimension lines and references that the two height passes and the
 * smart-dimension placement build on. Rebar dimensions are added next, unless the smart-dimension
 * configuration handles them. Empty entries are then dropped, and each group is shifted outward
 * along the view's up or right axis, annotated with text notes, and split on equality, either by
 * dimension type or by each smart dimension's own settings. Every stage sits in a try block that
 * swallows failures, so later stages use whatever earlier ones produced, and the collected results
 * are persisted to the view even when a stage fails.
 */
using System.Collections.Generic;
using System.Linq;
using TelvaVia.CollectionExtensions;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.SmartAssemblies.SmartDimensions;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>
    /// Класс, управляющий всем процессом простановки размеров в видах сборок.
    /// </summary>
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// Основной метод. Выполняет простановку размеров
        /// </summary>
        public List<Dimension> CreateDetailSectionDimension(ViewSection view, 
            List<Element> elements, 
            Element mainElement, 
            PositionVectors pv,
            AssemblyViewConfigItem c,
            bool topview = false,
            bool isSectionB = false)
        {
            // Collects every dimension the method produces. It is returned even when a stage
            // fails, because each stage swallows its own exceptions and the final persistence runs
            // outside the outer try.
            List<Dimension> createdDimensions = new List<Dimension>();
            // Non-dimension elements created along the way (smart-dimension tags, rebar
            // annotations, text notes and lines) gather here and are persisted to the view
            // together with the dimensions at the end.
            List<Element> createdElements = new List<Element>();
            try
            {
                //создание кэша для быстрого поиска точек
                var pointsCache = new Cache.SmartAssmebliesMostDistantPointsInViewCache(elements, view, _cp);

                //создаются размеры по ширине и высоте
                Autodesk.Revit.DB.Line topDimensionLine;
                Autodesk.Revit.DB.Line bottomDimensionLine;
                List<FaceAndReference> unitedWidthDimensionRefs = new List<FaceAndReference>();
                List<DimensionInfo> allWidthDimensionInfos = new List<DimensionInfo>();
                // Returns the first width set. Through out parameters it also yields a second set
                // (allWidthDimensionInfos), the merged face references, and the top and bottom
                // dimension lines that the height and placeholder steps reuse. If this call
                // throws, the outer catch skips every later stage and only the empty collections
                // are persisted.
                List<DimensionInfo> widthDims = CreateDetailSectionDimensionsWidth(c, view, elements, 
                    mainElement, _config.Settings.DistanceFromElementFactor, out allWidthDimensionInfos,
                    pv, out unitedWidthDimensionRefs, out topDimensionLine, out bottomDimensionLine, pointsCache,
                    topview);

                // Height lines start as null and stay null if the height pass below fails; the
                // rebar placement step still receives them in that case.
                Autodesk.Revit.DB.Line heightLeftDimLine = null;
                Autodesk.Revit.DB.Line heightRightDimLine = null;
                DimensionsPair heightDims = new DimensionsPair();
                DimensionsPair allHeightDimensionInfos = new DimensionsPair();
                List<FaceAndReference> unitedHeightDimensionSidesRefs = new List<FaceAndReference>();
                
                // Keeps the smart dimensions it places. Its GetByMeasureDimensions is read twice
                // later: once to label and split them, and once to add them to the result.
                var smartDimensionsAssemblyHelper
                    = new SmartAssembliesToSmartDimensionsHellper(
                        new DimensionSettingsPersister(),
                        view,
                        _documentParameterProvider);
                // Ids of smart dimensions that were replaced by their split pieces, so the final
                // collection step leaves the originals out.
                var splitAwayDimensionIds = new HashSet<ElementId>();

                // Set only by PlaceSmartDimensionsInPlaceholders. If that call fails it stays
                // null, and split pieces of smart dimensions are then not saved through it.
                DimensionPersister dimensionPersister = null;
                try
                {
                    List<FaceAndReference> unitedHeightDimensionSidesRefs2 = new List<FaceAndReference>();
                    // First height pass, side index 0, builds on the first width set and yields
                    // the left height line plus the side references that rebar placement uses.
                    heightDims = CreateSIDEDimensions(c, view, elements, 
                        mainElement, _config.Settings.DistanceFromElementFactor, widthDims,
                        pv, 0, out heightLeftDimLine, out unitedHeightDimensionSidesRefs, unitedWidthDimensionRefs, pointsCache);

                    // Second pass, side index 1, mirrors the first against the second width set
                    // and yields the right height line.
                    allHeightDimensionInfos = CreateSIDEDimensions(c, view, elements, 
                        mainElement, _config.Settings.DistanceFromElementFactor, allWidthDimensionInfos,
                        pv, 1, out heightRightDimLine, out unitedHeightDimensionSidesRefs2, unitedWidthDimensionRefs, pointsCache);
                    
                    // Needs all four dimension lines and both width and height sets, so it has to
                    // run after both height passes.
                    smartDimensionsAssemblyHelper.PlaceSmartDimensionsInPlaceholders(view, widthDims, allWidthDimensionInfos, heightDims, allHeightDimensionInfos, 
                        topDimensionLine, bottomDimensionLine, heightLeftDimLine, heightRightDimLine, 
                        mainElement, _settings, out dimensionPersister);
                    
                    
                    AddSmartDimensionTagsToCreatedCollection(createdElements, allWidthDimensionInfos, widthDims, heightDims, allHeightDimensionInfos);
                    // Height dimensions go into the result here. Width dimensions are added only
                    // at the end, after smart-dimension splitting may have removed some of them
                    // from the width lists.
                    createdDimensions.AddRange(heightDims.TopOrLeftDimensions.Select(x => x.Dimension));
                    createdDimensions.AddRange(heightDims.BottomOrRightDimensions.Select(x => x.Dimension));
                    createdDimensions.AddRange(allHeightDimensionInfos.TopOrLeftDimensions.Select(x => x.Dimension));
                    createdDimensions.AddRange(allHeightDimensionInfos.BottomOrRightDimensions.Select(x => x.Dimension));
                }
                catch
                {
                    
                }

                //создание обозначения для арматуры
                DimensionType commonDimensionType
                    = _settings.CommonDimensionType.GetDimensionType(view.Document);
                // When the rebar settings defer to the smart-dimension configuration, rebar
                // dimensions are left to the placeholder step above. Otherwise they are placed
                // here against the same lines and merged references.
                if (!_config.Settings.RebarSettings.UseSmartDimensionCofiguration)
                {
                    PlaceRebarDimensionsInPlaceholders(
                        view,
                        widthDims, allWidthDimensionInfos,
                        heightDims, allHeightDimensionInfos,
                        topDimensionLine, bottomDimensionLine,
                        heightLeftDimLine, heightRightDimLine,
                        unitedWidthDimensionRefs, unitedHeightDimensionSidesRefs,
                        commonDimensionType,
                        createdElements, createdDimensions);
                }

                    try
                {
                    // Placement can leave entries without a dimension. Dropping them keeps the
                    // shifting, annotation and id matching below from reading a null Dimension.
                    widthDims.RemoveAll(x => x.Dimension == null);
                    allWidthDimensionInfos.RemoveAll(x => x.Dimension == null);

                    heightDims.BottomOrRightDimensions.RemoveAll(x => x.Dimension == null);
                    heightDims.TopOrLeftDimensions.RemoveAll(x => x.Dimension == null);

                    allHeightDimensionInfos.BottomOrRightDimensions.RemoveAll(x => x.Dimension == null);
                    allHeightDimensionInfos.TopOrLeftDimensions.RemoveAll(x => x.Dimension == null);
                }
                catch
                {
                    
                }
                    
                try
                {
                    //сдвигается размер
                    if (widthDims.Count > 0)
                    {
                        // Each group is shifted away from the element along its own side. The
                        // first width set moves along the view's up direction and the second width
                        // set opposite to it. Bottom-or-right height dimensions move along the
                        // right direction and top-or-left ones opposite to it. Empty lists are
                        // skipped.
                        ShiftDimensionsInPlace(
                            widthDims,
                            view.UpDirection,
                            view);
                    }

                    if (allWidthDimensionInfos.Count > 0)
                    {
                        ShiftDimensionsInPlace(
                            allWidthDimensionInfos,
                            view.UpDirection.Negate(),
                            view);
                    }

                    if (heightDims.BottomOrRightDimensions.Count > 0)
                    {
                        ShiftDimensionsInPlace(
                            heightDims.BottomOrRightDimensions,
                            view.RightDirection,
                            view);
                    }

                    if (heightDims.TopOrLeftDimensions.Count > 0)
                    {
                        ShiftDimensionsInPlace(
                            heightDims.TopOrLeftDimensions,
                            view.RightDirection.Negate(),
                            view);
                    }

                    if (allHeightDimensionInfos.BottomOrRightDimensions.Count > 0)
                    {
                        ShiftDimensionsInPlace(
                            allHeightDimensionInfos.BottomOrRightDimensions,
                            view.RightDirection,
                            view);
                    }

                    if (allHeightDimensionInfos.TopOrLeftDimensions.Count > 0)
                    {

                        ShiftDimensionsInPlace(
                            allHeightDimensionInfos.TopOrLeftDimensions,
                            view.RightDirection.Negate(),
                            view);
                    }
                }
                catch
                {
                    
                }
                // Annotation failures are caught by their own inner block, so equality splitting
                // still runs. A failure during the type-based splits ends this whole block and
                // skips the smart-dimension splitting.
                try
                {
                    //проставление текстового примечания на вновь созданные линии
                    List<DimensionInfo> sumOne = new List<DimensionInfo>();
                    // sumOne holds the width dimensions and sumTwo the height ones, and the
                    // annotater takes them separately. sumLabels adds the placed smart dimensions
                    // to both and feeds the equality splitting.
                    sumOne.AddRange(widthDims);
                    sumOne.AddRange(allWidthDimensionInfos);

                    List<DimensionInfo> sumTwo = new List<DimensionInfo>();
                    sumTwo.AddRange(heightDims.BottomOrRightDimensions);
                    sumTwo.AddRange(heightDims.TopOrLeftDimensions);
                    sumTwo.AddRange(allHeightDimensionInfos.BottomOrRightDimensions);
                    sumTwo.AddRange(allHeightDimensionInfos.TopOrLeftDimensions);

                    List<DimensionInfo> sumLabels = new List<DimensionInfo>();
                    sumLabels.AddRange(sumOne);
                    sumLabels.AddRange(sumTwo);
                    sumLabels.AddRange(smartDimensionsAssemblyHelper.GetByMeasureDimensions());
                    try
                    {
                        // When the cached planes have no top plane, falls back to bounding planes
                        // computed from the elements in the view's up, right and view directions.
                        ElementPlanes planes = _ec.planes;
                        if (planes.Top?.Plane == null)
                        {
                            planes = new ElementPlanes(SixBoundingPlanes.GetBoundingPlanesOfElements(elements,
                                view.UpDirection, view.RightDirection, view.ViewDirection));
                        }
                        // Receives two four-plane frames: the element planes adjusted by the
                        // placed dimensions, and the planes of the outermost dimensions.
                        DimensionsAnnotater annotater = new DimensionsAnnotater(_settings,
                            GetElementPlanes(planes, widthDims, 
                                allWidthDimensionInfos, new DimensionsPair(heightDims, allHeightDimensionInfos), view).ToFourBoundingPlanes(),
                            GetlastDimensionPlanes(planes, widthDims, 
                                allWidthDimensionInfos, new DimensionsPair(heightDims, allHeightDimensionInfos)).ToFourBoundingPlanes(),
                            view,
                            _detailLineStyleSetter,
                            _documentParameterProvider);

                        createdElements.AddRange(annotater.CreateTextNotesJoinCornersAndTexNoteLines(
                            mainElement, 
                            sumLabels, 
                            sumOne,
                            sumTwo));
                    }
                    catch
                    {
                        
                    }

                    

                    //разделить размеры по равенству
                    if (!isSectionB
                        && _settings.MainElementSplitOnEquality.SplitDimensionsOnEquality)
                    {
                        // Main-element dimensions are every entry whose type is none of hosted
                        // concrete, hosted steel, rebar or smart dimensions, and section B views
                        // skip this split. Each of the three type-specific splits below has its
                        // own switch and settings.
                        createdDimensions.AddRange(
                            SplitByEquality(
                                sumLabels
                                    .FindAll(
                                        x => 
                                            x.DimensionType != DimensioningType.HostedMassesConrete
                                            && x.DimensionType != DimensioningType.HostedDetailsSteel
                                            && x.DimensionType != DimensioningType.Rebar
                                            && x.DimensionType != DimensioningType.SmartDimensions)
                                    .ToList(), 
                                view,
                                _settings.MainElementSplitOnEquality,
                                commonDimensionType));
                    }
                    if (_settings.HostedConcreteSplitOnEquality.SplitDimensionsOnEquality)
                    {
                        createdDimensions.AddRange(
                            SplitByEquality(
                                sumLabels
                                    .FindAll(x => x.DimensionType == DimensioningType.HostedMassesConrete)
                                    .ToList(), 
                                view,
                                _settings.HostedConcreteSplitOnEquality,
                                commonDimensionType));
                    }
                    if (_settings.HostedSteelSplitOnEquality.SplitDimensionsOnEquality)
                    {
                        createdDimensions.AddRange(
                            SplitByEquality(
                                sumLabels
                                    .FindAll(x => x.DimensionType == DimensioningType.HostedDetailsSteel)
                                    .ToList(), 
                                view,
                                _settings.HostedSteelSplitOnEquality,
                                commonDimensionType));
                    }
                    if (_settings.RebarsSplitOnEquality.SplitDimensionsOnEquality)
                    {
                        createdDimensions.AddRange(
                            SplitByEquality(
                                sumLabels
                                    .FindAll(x => x.DimensionType == DimensioningType.Rebar)
                                    .ToList(), 
                                view,
                                _settings.RebarsSplitOnEquality,
                                commonDimensionType));
                    }
                    
                    
                    try
                    {
                        // Smart dimensions carry their own split settings, read back from each
                        // dimension through the settings persister rather than taken from
                        // _settings.
                        List<DimensionInfo> smartDimensionsDimensions = 
                            sumLabels
                                .FindAll(x => x.IsSmartDimensionsDimension)
                                .ToList();

                        var sdSettingsProvider = new DimensionSettingsPersister();
                        foreach (var sd in smartDimensionsDimensions)
                        {
                            var smartDimensionInfo =
                                sdSettingsProvider.Provide(sd.Dimension);
                            if (smartDimensionInfo?.SplitSettings?.SplitDimensionsOnEquality == true)
                            {
                                // Indices are found before splitting, and -1 means the dimension
                                // is not in that list. The height lists are not searched, so a
                                // split height dimension stays in them.
                                int indx = sumLabels.FindIndex(
                                    x => x.Dimension.Id == sd.Dimension.Id);
                                int indxw = widthDims.FindIndex(
                                    x => x.Dimension.Id == sd.Dimension.Id);
                                int indxh = allWidthDimensionInfos.FindIndex(
                                    x => x.Dimension.Id == sd.Dimension.Id);
                                
                                var splitDimensions =
                                    SplitDimensionOnEqualitySettings.SplitByEquality(
                                        new List<Dimension>{sd.Dimension},
                                        view, smartDimensionInfo.SplitSettings);
                                // The original is removed from the lists and recorded only when
                                // the split produced pieces. The pieces inherit the original's
                                // smart-dimension settings and are saved and returned in its
                                // place.
                                if (splitDimensions.Any())
                                {
                                    if(indx!=-1)sumLabels.RemoveAt(indx);
                                    if(indxw!=-1)widthDims.RemoveAt(indxw);
                                    if(indxh!=-1)allWidthDimensionInfos.RemoveAt(indxh);
                                    splitAwayDimensionIds.Add(sd.Dimension.Id);
                                    splitDimensions.ForEach
                                        (dim =>
                                            sdSettingsProvider.SetValue(dim, smartDimensionInfo));
                                    dimensionPersister?.SaveDimensions(
                                        splitDimensions);
                                    createdDimensions.AddRange(splitDimensions);
                                }

                            }
                            else if (smartDimensionInfo?.SplitSettings?.UseEqualityFormula == true
                                     && sd.Dimension != null
                                     && SplitDimensionOnEqualitySettings.GetEqualSegments(sd.Dimension)
                                         .Any(x => x.Size - 1 >=
                                                   smartDimensionInfo.SplitSettings
                                                       .MinimumNumberOfEqualSegmentsToSplit))
                            {
                                // Otherwise, with the equality formula enabled, the dimension
                                // stays whole and DIM_DISPLAY_EQ is set to 2 when some run of
                                // equal segments is long enough. A run with Size 4 gives 3, which
                                // passes a minimum of 3 but not 4.
                                sd.Dimension.SetParameterValue(
                                    BuiltInParameter.DIM_DISPLAY_EQ, 2);
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
                catch
                {
                }

                // Width dimensions are collected only now, after smart-dimension splitting has
                // removed replaced originals from both width lists.
                createdDimensions.AddRange(
                    widthDims.Select(x => x.Dimension).ToList());
                createdDimensions.AddRange(
                    allWidthDimensionInfos.Select(x => x.Dimension).ToList());

                // Placed smart dimensions that were split away are left out, since their pieces
                // were already added during splitting.
                createdDimensions.AddRange(
                    smartDimensionsAssemblyHelper.GetByMeasureDimensions()
                        .Where(x => x.Dimension == null || !splitAwayDimensionIds.Contains(x.Dimension.Id))
                        .Select(x => x.Dimension));
            }
            catch
            {
            }

            // Runs outside the outer try, so whatever was collected before a failure is still
            // persisted along with the created elements.
            PesistDimensionsToView(view, createdDimensions, createdElements);
            if(_settings.MoveOutIntersectedDimensionText)
            { 
                DimensionTextAdjuster dimensionTextAdjuster = new DimensionTextAdjuster();
                // When enabled in the settings, moves out overlaid text for each returned
                // dimension, after the dimensions have been persisted.
                createdDimensions.ForEachExt(x=>dimensionTextAdjuster.MoveOutOverlaidText(x));
            }

            return createdDimensions;
        }
    }
}
