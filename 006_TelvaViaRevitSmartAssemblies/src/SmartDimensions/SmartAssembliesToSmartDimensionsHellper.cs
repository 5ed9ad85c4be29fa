/*
 * Places dimensions from a smart dimensions manager into placeholder slots that smart assemblies
 * dimensioning left in the per-side DimensionInfo lists of a section view.
 * PlaceSmartDimensionsInPlaceholders runs the placement once for the smart dimensions
 * configuration and once for the rebar configuration, then passes the same lists and lines to a
 * replacer for total dimensions. Each run creates the dimensions and sets the by-measure ones
 * aside in a list kept on the instance. It sorts the rest to the top, bottom, left or right side,
 * moves each dimension and its tag onto that side's line, and splices DimensionInfo entries in
 * where the placeholder was. Exceptions are caught and ignored at every level, so a failed step
 * leaves whatever was already changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.CollectionExtensions;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.WorkshopDrawings.TextNote;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.SmartDimensions
{
    /// <summary>
    /// One instance is bound to one view direction through its total dimension replacer, and it
    /// collects by-measure dimensions across every run made on it.
    /// </summary>
    public class SmartAssembliesToSmartDimensionsHellper
    {
        /// <summary>
        /// Gives the measurement settings for a dimension; a dimension whose settings report it as
        /// by-measure is kept out of placement and stored in _byMeasureDimensions.
        /// </summary>
        private readonly IValueProvider<Element, MeasurementSettingsFromDimensionConfig> _smartDimensionsSettingProvider;
        /// <summary>
        /// Built from the view passed to the constructor, so it uses that view's ViewDirection even
        /// when PlaceSmartDimensionsInPlaceholders is called with a different view.
        /// </summary>
        private ReplaceSmartAssembliesTotalDimensionsWithSmartDimensions _totalDimensionReplacer;
        private ISmartDimensionsAvailableParameterFilters _documentParameterProvider;

        /// <summary>
        /// Filled by FilterOutByMeasureDimensions and never cleared, so entries from the smart
        /// dimensions run and the rebar run, and from repeated calls, all accumulate here.
        /// </summary>
        private readonly List<DimensionInfo> _byMeasureDimensions = new List<DimensionInfo>();
        
        public SmartAssembliesToSmartDimensionsHellper(
            IValueProvider<Element, MeasurementSettingsFromDimensionConfig> smartDimensionsSettingProvider,
            View v, ISmartDimensionsAvailableParameterFilters documentParameterProvider)
        {
            _smartDimensionsSettingProvider = smartDimensionsSettingProvider;
            // Only ViewDirection is read from the view here; the view itself is not kept.
            _totalDimensionReplacer = new ReplaceSmartAssembliesTotalDimensionsWithSmartDimensions(
                smartDimensionsSettingProvider, v.ViewDirection);
            _documentParameterProvider = documentParameterProvider;
        }
        public void PlaceSmartDimensionsInPlaceholders(
            ViewSection view,
            List<DimensionInfo> createdTopDimensions, 
            List<DimensionInfo> createdBottomDimensions,
            DimensionsPair dimsLeft,
            DimensionsPair dimsRight,
            Line topLine, 
            Line bottomLine, 
            Line leftLine, 
            Line rightLine,
            Element mainElement,
            SmartAssembliesSettingsVM smartAssembliesDimensionSettings,
            out DimensionPersister persister)
        {
            // The out value is reset first, so a caller gets null if neither configuration is
            // enabled or an exception is swallowed. When both are enabled, a persister produced
            // by the rebar run below replaces the one set by the first run.
            persister = null;
            
            // An exception from either run or from the total replacer is swallowed, leaving the
            // lists as far as they got.
            try
            {
                // Smart dimensions and rebar are handled as two separate passes over the same
                // lists, each looking only for placeholders of its own DimensioningType.
                if (smartAssembliesDimensionSettings.SmartDimensionSettings.UseSmartDimensionCofiguration)
                {
                    CreateSmartDimensionsPlaceInExistingSmartAssembliesPlaceholders(
                        view, 
                        createdTopDimensions, 
                        createdBottomDimensions, 
                        dimsLeft,
                        dimsRight, 
                        topLine, 
                        bottomLine, 
                        leftLine, 
                        rightLine, 
                        mainElement,
                        smartAssembliesDimensionSettings.SmartDimensionSettings,
                        DimensioningType.SmartDimensions,
                        smartAssembliesDimensionSettings,
                        out persister);
                }
                
                // The rebar pass sees the lists already changed by the first pass; the
                // placeholders it looks for differ only by type.
                if (smartAssembliesDimensionSettings.RebarSettings.UseSmartDimensionCofiguration)
                {
                    CreateSmartDimensionsPlaceInExistingSmartAssembliesPlaceholders(
                        view, 
                        createdTopDimensions, 
                        createdBottomDimensions, 
                        dimsLeft,
                        dimsRight, 
                        topLine, 
                        bottomLine, 
                        leftLine, 
                        rightLine, 
                        mainElement,
                        smartAssembliesDimensionSettings.RebarSettings,
                        DimensioningType.Rebar,
                        smartAssembliesDimensionSettings,
                        out DimensionPersister rebarPersister);

                    // A null rebar persister does not clear the one produced by the first pass.
                    if (rebarPersister != null)
                    {
                        persister = rebarPersister;
                    }
                }
                
                // Runs even when neither configuration is enabled, and after both passes so it
                // sees the final lists.
                _totalDimensionReplacer.ReplaceSmartAssembliesTotalDimensionsWithSmartDetailsTotalIfAvailble(
                    view, 
                    createdTopDimensions, 
                    createdBottomDimensions, 
                    dimsLeft,
                    dimsRight, 
                    topLine,
                    bottomLine, 
                    leftLine, 
                    rightLine);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Does nothing unless at least one list holds a placeholder of the given type; otherwise
        /// it creates dimensions, places them on the sides and splices them into the lists. The out
        /// persister is whatever the manager sets, or null if nothing was created.
        /// </summary>
        public void CreateSmartDimensionsPlaceInExistingSmartAssembliesPlaceholders(
            ViewSection view,
            List<DimensionInfo> createdTopDimensions, 
            List<DimensionInfo> createdBottomDimensions,
            DimensionsPair dimsLeft,
            DimensionsPair dimsRight,
            Line topLine, Line bottomLine, Line leftLine, Line rightLine,
            Element mainElement,
            IUseSmartDimensionsSettings steelConcreteOrRebarDimensionSettings,
            DimensioningType steelConcreteOrRebarDimensionType,
            SmartAssembliesSettingsVM smartAssembliesDimensionSettings,
            out DimensionPersister persister)
        {
            // Reset before the try so an early return or a swallowed exception still leaves the
            // out value defined.
            persister = null;

            try
            {
                // A placeholder is an entry of this pass's type with no Dimension yet and a
                // Default position; already-filled entries and entries of the other pass do not
                // match.
                bool isSmartDimensionsPlaceHolder(DimensionInfo x) =>
                    x.DimensionType == steelConcreteOrRebarDimensionType && x.Dimension == null &&
                    x.Position == PositionType.Default;

                // Every list is reached through null-conditional calls, so a missing side or pair
                // does not throw here; the manager is only invoked when some side has a slot to
                // fill.
                if (createdTopDimensions?.Find(isSmartDimensionsPlaceHolder) != null ||
                    createdBottomDimensions?.Find(isSmartDimensionsPlaceHolder) != null ||
                    dimsLeft?.TopOrLeftDimensions?.Find(isSmartDimensionsPlaceHolder) != null ||
                    dimsLeft?.BottomOrRightDimensions?.Find(isSmartDimensionsPlaceHolder) != null ||
                    dimsRight?.TopOrLeftDimensions?.Find(isSmartDimensionsPlaceHolder) != null ||
                    dimsRight?.BottomOrRightDimensions?.Find(isSmartDimensionsPlaceHolder) != null)
                {
                    // Filled by the manager through ref with each created dimension and its tag,
                    // and later used both to move tags along with their dimensions and to attach
                    // tags to DimensionInfo entries.
                    IList<DimensionAndTag> tags = new List<DimensionAndTag>();

                    // The strategy is chosen per call: a non-default text note placement mode uses
                    // the strategy picker built from the assembly settings, and the default mode
                    // falls back to the counterclockwise strategy.
                    Func<View, FourBoundingPlanes, FourBoundingPlanes,
                            ITextNotePossitionStrategy> textNotePossitionStrategy =
                        (v, b, b1) =>
                        {
                            if (!smartAssembliesDimensionSettings.DimesnionPrioritys.NotePositioningSettings
                                    .TextNotePositionSetings.TextNotePlacementMode.IsDefaultSmartAssemblies())
                            {
                                return new TexNotePositionStrategyPicker(v, smartAssembliesDimensionSettings, b, b1)
                                    .GetStrategy();
                            }
                            else
                            {
                                return new CounterclockwiseStrategy(v, b, b1);
                            }
                        };

                    // The manager gets a new UIDocument for the view's document, this pass's
                    // settings, the parameter filters and the configuration path without metric or
                    // imperial prefix; ToList materializes its result so it can be reversed.
                    List<Tuple<Dimension, DimensionMeasure>> sortedDimesions = new SmartAssemblySmartDimensionsManager<View>(
                        new UIDocument(view.Document), 
                        steelConcreteOrRebarDimensionSettings, _documentParameterProvider, SmartDimensionsInSmartAssembliesConfigurationRepository.GetPathWithoutMetricImperialPrefix()).CreateDimensions(view, ref tags, ref persister, textNotePossitionStrategy).ToList();
                    
                    // Reversal flips the manager's order; this order is kept through the side
                    // lists and becomes the order of entries inserted into each placeholder slot.
                    sortedDimesions.Reverse();
                    
                    // ToList forces the lazy filter, so by-measure dimensions are recorded in
                    // _byMeasureDimensions here, with an Undefined position, before any moving
                    // starts.
                    sortedDimesions = FilterOutByMeasureDimensions(sortedDimesions, view, steelConcreteOrRebarDimensionType, PositionType.Undefined, mainElement, tags).ToList();

                    List<Tuple<Dimension, DimensionMeasure>> topSdaDims = new List<Tuple<Dimension, DimensionMeasure>>();
                    List<Tuple<Dimension, DimensionMeasure>> bottomSdaDims = new List<Tuple<Dimension, DimensionMeasure>>();
                    List<Tuple<Dimension, DimensionMeasure>> leftSdaDims = new List<Tuple<Dimension, DimensionMeasure>>();
                    List<Tuple<Dimension, DimensionMeasure>> rightSdaDims = new List<Tuple<Dimension, DimensionMeasure>>();

                    // Unbound copies let a point on each boundary line be compared with a point on
                    // a dimension curve that may lie past the ends of the bounded line.
                    Line unlimitedTopLine = topLine.MakeLineUnbound();
                    Line unlimitedBottomLine = bottomLine.MakeLineUnbound();
                    Line unlimitedLeftLine = leftLine.MakeLineUnbound();
                    Line unlimitedRightLine = rightLine.MakeLineUnbound();

                    // Provide is called on each dimension before it is classified; its return
                    // value is not used here.
                    DimensionSettingsPersister sddp = new DimensionSettingsPersister();

                    foreach (Tuple<Dimension, DimensionMeasure> dim in sortedDimesions)
                    {
                        sddp.Provide(dim.Item1);
                        
                        // A dimension whose curve runs parallel to the top line, within a
                        // tolerance of 0.001, is a horizontal run; it goes to the top if it is
                        // nearer the top line than the bottom line, measured along the view's up
                        // direction. Ties go to the bottom.
                        if (VectorUtils.IsCollinearVectors(VectorUtils.GetVectorOfCurve(dim.Item1.Curve), topLine.Direction,0.001)) // Top or bottom
                        {
                            if (PointUtils.GetDistance(unlimitedTopLine.GetAnyPointOfUnboundCurve(), dim.Item1.Curve.GetAnyPointOfUnboundCurve(), view.UpDirection) <
                                PointUtils.GetDistance(unlimitedBottomLine.GetAnyPointOfUnboundCurve(),
                                    dim.Item1.Curve.GetAnyPointOfUnboundCurve(), view.UpDirection))
                            {
                                topSdaDims.Add(dim);
                            }
                            else
                            {
                                bottomSdaDims.Add(dim); 
                            }
                        }
                        else if (PointUtils.GetDistance(unlimitedLeftLine.GetAnyPointOfUnboundCurve(), dim.Item1.Curve.GetAnyPointOfUnboundCurve(), view.RightDirection) <
                            PointUtils.GetDistance(unlimitedRightLine.GetAnyPointOfUnboundCurve(),
                                dim.Item1.Curve.GetAnyPointOfUnboundCurve(), view.RightDirection))
                        {
                            leftSdaDims.Add(dim);
                        }
                        else
                        {
                            rightSdaDims.Add(dim);                          
                        }
                    }

                    // The view direction is used as the plane normal so each dimension is moved
                    // within the view plane onto its side line.
                    XYZ viewPlaneNormal = view.ViewDirection;
                    
                    // Moving happens before the placeholders are replaced, so the DimensionInfo
                    // entries built next refer to dimensions already at their final place.
                    topSdaDims.ForEach(dim => MoveDimensionToPosition(dim.Item1, topLine, viewPlaneNormal, tags));
                    bottomSdaDims.ForEach(dim => MoveDimensionToPosition(dim.Item1, bottomLine, viewPlaneNormal, tags));
                    leftSdaDims.ForEach(dim => MoveDimensionToPosition(dim.Item1, leftLine, viewPlaneNormal, tags));
                    rightSdaDims.ForEach(dim => MoveDimensionToPosition(dim.Item1, rightLine, viewPlaneNormal, tags));

                    // Top and bottom always splice in, appending at the end when no placeholder is
                    // found.
                    ReplacePlaceHolderWithDimensions(createdTopDimensions, isSmartDimensionsPlaceHolder, topSdaDims, steelConcreteOrRebarDimensionType,
                        PositionType.Top, mainElement, tags);

                    ReplacePlaceHolderWithDimensions(createdBottomDimensions, isSmartDimensionsPlaceHolder, bottomSdaDims, steelConcreteOrRebarDimensionType,
                        PositionType.Bottom, mainElement, tags);
                    
                    // Left dimensions try the left pair's placeholder first and then the right
                    // pair's, without appending. Only if neither holds a placeholder are they
                    // appended to the left pair's top-or-left list.
                    if (!ReplacePlaceHolderWithDimensions(dimsLeft?.TopOrLeftDimensions, isSmartDimensionsPlaceHolder, leftSdaDims,
                            steelConcreteOrRebarDimensionType,
                            PositionType.Left, mainElement, tags, false))
                    {
                        if (!ReplacePlaceHolderWithDimensions(dimsRight?.TopOrLeftDimensions, isSmartDimensionsPlaceHolder, leftSdaDims,
                                steelConcreteOrRebarDimensionType,
                                PositionType.Left, mainElement, tags, false))
                        {
                            ReplacePlaceHolderWithDimensions(dimsLeft?.TopOrLeftDimensions, isSmartDimensionsPlaceHolder, leftSdaDims,
                                steelConcreteOrRebarDimensionType,
                                PositionType.Left, mainElement, tags);
                        }
                    }
                    
                    // Right dimensions mirror the left case: the right pair's placeholder, then
                    // the left pair's, and finally an append to the right pair's bottom-or-right
                    // list.
                    if (!ReplacePlaceHolderWithDimensions(dimsRight?.BottomOrRightDimensions, isSmartDimensionsPlaceHolder, rightSdaDims,
                            steelConcreteOrRebarDimensionType,
                            PositionType.Right, mainElement, tags, false))
                    {
                        if (!ReplacePlaceHolderWithDimensions(dimsLeft?.BottomOrRightDimensions, isSmartDimensionsPlaceHolder, rightSdaDims,
                                steelConcreteOrRebarDimensionType,
                                PositionType.Right, mainElement, tags, false))
                        {
                            ReplacePlaceHolderWithDimensions(dimsRight?.BottomOrRightDimensions, isSmartDimensionsPlaceHolder, rightSdaDims,
                                steelConcreteOrRebarDimensionType,
                                PositionType.Right, mainElement, tags);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Lazy iterator that yields the dimensions not marked by-measure and records the
        /// by-measure ones as a side effect, so the recording only happens when the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<Tuple<Dimension, DimensionMeasure>> FilterOutByMeasureDimensions(IEnumerable<Tuple<Dimension, DimensionMeasure>> smartDimensions, View view, DimensioningType dimensionType, PositionType position, Element mainElement, IList<DimensionAndTag> tags)
        {
            foreach (Tuple<Dimension, DimensionMeasure> dimension in smartDimensions)
            {
                // A null settings result counts as not by-measure, and the dimension passes
                // through.
                if (_smartDimensionsSettingProvider.Provide(dimension.Item1)?.IsDimensionByMeasure(dimension.Item1, view) == true)
                {
                    _byMeasureDimensions.Add(GetDimensionInfo(dimension, dimensionType, position, mainElement, tags));
                    continue;
                }
                
                yield return dimension;
            }
        }

        /// <summary>
        /// Splices one side's dimensions into a list at the placeholder and returns true when it
        /// did, even if there were no dimensions to insert. It returns false when no placeholder
        /// was found and appending is off, or when an exception is swallowed, such as for a null
        /// list.
        /// </summary>
        public static bool ReplacePlaceHolderWithDimensions(List<DimensionInfo> smartAssembliesDimensionsOnSomeSide,
            Predicate<DimensionInfo> isSmartDimensionsPlaceHolder,
            List<Tuple<Dimension, DimensionMeasure>> smartDetailsDimensionsOnSameSide,
            DimensioningType dimensionType, PositionType position, Element mainElement,
            IList<DimensionAndTag> tags, bool replaceEvenIfNoPlaceholder = true)
        {
            try
            {
                // Only the first matching placeholder is used; any later placeholders of the same
                // type stay in the list.
                int placeholderIndex = smartAssembliesDimensionsOnSomeSide.FindIndex(isSmartDimensionsPlaceHolder);

                if (placeholderIndex == -1 & replaceEvenIfNoPlaceholder) // Если нуно заменить без плейсхолдера, все вставить в конец.
                {
                    // Setting the index to Count makes InsertRange below add the new entries after
                    // the existing ones; for example, 4 existing entries give index 4.
                    placeholderIndex = smartAssembliesDimensionsOnSomeSide.Count;
                }

                if (placeholderIndex != -1)
                {
                    // All new entries are built before the list is changed, so a failure while
                    // building leaves the list untouched.
                    List<DimensionInfo> smartAssembliesDimensionsCurrentSide = new List<DimensionInfo>();

                    for (var i = 0; i < smartDetailsDimensionsOnSameSide.Count; i++)
                    {
                        DimensionInfo dimInfo = GetDimensionInfo(smartDetailsDimensionsOnSameSide[i], dimensionType, position, mainElement, tags);

                        smartAssembliesDimensionsCurrentSide.Add(dimInfo);
                    }  
                    
                    // The placeholder is removed only when it sits strictly inside the list. For
                    // example, with a placeholder at index 2 of 4 entries and 3 new dimensions,
                    // index 2 is removed and the 3 are inserted from index 2, giving 6 entries. At
                    // index 0 nothing is removed, and at Count there is no placeholder.
                    if (placeholderIndex != 0 && placeholderIndex != smartAssembliesDimensionsOnSomeSide.Count)
                    {
                        smartAssembliesDimensionsOnSomeSide.RemoveAt(placeholderIndex);
                    }

                    smartAssembliesDimensionsOnSomeSide.InsertRange(placeholderIndex, smartAssembliesDimensionsCurrentSide);

                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// Builds the entry for one dimension, marked as a smart dimensions entry, with its
        /// referenced family instances, its tag if the manager created one, and the rule category
        /// and group of its measurement.
        /// </summary>
        private static DimensionInfo GetDimensionInfo(Tuple<Dimension, DimensionMeasure> dimension,
            DimensioningType dimensionType,
            PositionType position, Element mainElement, IList<DimensionAndTag> tags)
        {
            DimensionInfo diminfo =
                new DimensionInfo(dimension.Item1, dimensionType,
                    GetElementsInSmartDimension(dimension.Item1, mainElement), position)
                {
                    IsSmartDimensionsDimension = true,
                    SmartDimensionsTag = tags.FirstOrDefault(x => x.Dimension?.Id == dimension.Item1?.Id)?.Tag
                };
                    
            // Without a measurement the rule category and rule group are left at their defaults.
            if (dimension.Item2?.Measurement != null)
            {
                diminfo.SmartDimensionsRuleCategoryId = dimension.Item2.Measurement.RuleCategory;
                diminfo.SmartDimensionsRuleGroupId = dimension.Item2.Measurement.RuleGroupId;
            }

            return diminfo;
        }

        /// <summary>
        /// Duplicate references to the same element, found by Id, are collapsed before filtering.
        /// </summary>
        public static List<Element> GetElementsInSmartDimension(Dimension dimension, Element mainElement)
        {
            return AdditionalElementsInDimensionFilter(dimension.GetElements().DistinctByExt(x => x.Id), mainElement);
        }

        public static List<Element> AdditionalElementsInDimensionFilter(IEnumerable<Element> elements, Element mainElement)
        {
            // Keeps only family instances, and drops the main element itself, so the list holds
            // just the other elements the dimension touches.
            return elements.Where(x => x is FamilyInstance && x.Id != mainElement.Id).ToList();
        }

        /// <summary>
        /// Moves a dimension onto the position line and then moves its tag by the same vector, so
        /// the tag keeps its offset from the dimension.
        /// </summary>
        public static void MoveDimensionToPosition(Dimension dim, Line positionLine, XYZ viewPlaneNormal, IList<DimensionAndTag> tags)
        {
            try
            {
                XYZ locationChange = MoveDimensionToPosition(dim, positionLine, viewPlaneNormal);

                // If several entries match, the first one wins; a dimension without an entry moves
                // alone.
                DimensionAndTag dimAndTag = tags?.FirstOrDefault(x => x.Dimension.Id == dim.Id);

                if (dimAndTag != null)
                {
                    ElementTransformUtils.MoveElement(dim.Document, dimAndTag.Tag.Id, locationChange);
                }
            }
            catch
            {
                // ignored
            }
        }
        
        /// <summary>
        /// Moves the dimension perpendicular to the position line within the view plane and returns
        /// the move vector, or XYZ.Zero if a step before the vector is computed fails.
        /// </summary>
        public static XYZ MoveDimensionToPosition(Dimension dim, Line positionLine, XYZ viewPlaneNormal)
        {
            XYZ locationChange = XYZ.Zero;
            
            try
            {
                Line unlimitedPositionLine = positionLine.MakeLineUnbound();
                XYZ dimensionPoint = dim.Curve.GetAnyPointOfUnboundCurve();
                // Projecting onto the plane through the line with the view normal drops any depth
                // offset, so only the in-plane gap to the line is measured and closed.
                dimensionPoint = ProjectionUtils.PointProjectionOnPlane(viewPlaneNormal,
                    unlimitedPositionLine.GetAnyPointOfUnboundCurve(), dimensionPoint);
                double distance = unlimitedPositionLine.Distance(dimensionPoint);

                // The move is built from GetVector between the projected point and its
                // perpendicular foot on the line, multiplied by the distance between them.
                locationChange = dimensionPoint.GetVector(
                    ProjectionUtils.GetPointProjectedPerpendicular(unlimitedPositionLine, dimensionPoint)) * distance;

                // If this move throws, the vector already computed is still returned, so the
                // caller may move the tag even though the dimension did not move.
                ElementTransformUtils.MoveElement(dim.Document, dim.Id, locationChange);
            }
            catch {}

            return locationChange;
        }
        
        /// <summary>
        /// Returns the live list itself, holding every by-measure dimension recorded on this
        /// instance so far; it is only filled during a placement call.
        /// </summary>
        public IEnumerable<DimensionInfo> GetByMeasureDimensions()
        {
            return _byMeasureDimensions;
        }
    }
}
