/*
 * Splits dimension strings into new dimensions along runs of equal segments, registers created
 * dimensions and text notes with a section view, and tags elements in assembly views. It also
 * switches the active view around the shared transaction _tr and applies the dimensioning settings
 * that drive the visibility filters. SetSettings builds the three visibility filters that
 * SetSectionFilter and ResetSectionFilter later narrow to a section box or clear again, so the
 * settings have to be applied first. Failures are mostly swallowed, so callers get a partial
 * result or a false flag rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Ac.ProgressBar;
using TelvaVia.ElementUtils;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions;
using TelvaVia.Revit.SmartTags;
using TelvaVia.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using TagsDimensionManager = TelvaVia.Revit.SmartAssemblies.TMP.AssemblyDimensionManager;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// Returns only the dimensions it created; an original dimension is deleted only when all
        /// of its replacements were made without minus segments. A failure on one dimension is
        /// caught inside the loop, so the remaining dimensions are still processed.
        /// </summary>
        private static List<Dimension> SplitByEquality(List<DimensionInfo> dims, View v, SplitOnEqualitySettings settings, DimensionType dt, Transaction tr = null)
        {
            List<Dimension> result = new List<Dimension>();
            try
            {
                foreach (DimensionInfo info in dims)
                {
                    try
                    {
                        if (info.Dimension == null) continue;
                        // The passed dimension type is replaced by each source dimension's own
                        // type, so new dimensions match the one they replace.
                        dt = info.Dimension.DimensionType;
                        // When an outer transaction is passed, it is committed and restarted, so
                        // each dimension starts from the changes made for the previous one.
                        if (tr != null)
                        {
                            tr.Commit();
                            tr.Start();
                        }
                        var runs = new List<ReferenceArray>();
                        // Only strings with at least two segments and at least the configured
                        // minimum can yield a run long enough to split.
                        if (info != null && info.Dimension.Segments != null && info.Dimension.NumberOfSegments >= 2 && info.Dimension.NumberOfSegments >= settings.MinimumNumberOfEqualSegmentsToSplit)
                        {
                            // Work for one dimension happens in its own sub-transaction, so a
                            // failed split can be rolled back without touching other dimensions.
                            var trEq = SubTransactionUtilities.Start(v.Document);
                            try
                            {
                                // runValue -1.0 marks that no run has started yet; the first
                                // non-zero segment sets the value that later segments are compared
                                // with.
                                double runValue = -1.0;
                                var currentRun = new ReferenceArray();
                                // The last non-zero segment is where the final closing reference,
                                // at index i + 1, gets appended.
                                var lastNonZeroIndex = info.Dimension.GetLastIndexOfNonZeroSegment();
                                for (int i = 0; i < info.Dimension.Segments.Size; i++)
                                {
                                    var segment = info.Dimension.Segments[i];
                                    if (runValue == -1.0)
                                    {
                                        if (!segment.Value.Value.IsDoublesEqual(0.0))
                                        {
                                            runValue = segment.Value.Value;
                                        }

                                        currentRun.Append(info.Dimension.References[i]);
                                        continue;
                                    }

                                    // Segment i spans references i and i + 1, so appending
                                    // reference i here gives the open run its right end before any
                                    // run break below.
                                    if (!segment.Value.Value.IsDoublesEqual(0.0))
                                    {
                                        currentRun.Append(info.Dimension.References[i]);
                                    }

                                    // Trace for segments 100,100,100,50 on references r0..r4: the
                                    // change at i=3 closes run [r0,r1,r2,r3] (3 segments), starts
                                    // [r3], and the last-segment step adds r4, giving [r3,r4].
                                    if (!segment.Value.Value.IsDoublesEqual(runValue))
                                    {
                                        runValue = segment.Value.Value;
                                        runs.Add(currentRun);
                                        currentRun = new ReferenceArray();
                                        if (!segment.Value.Value.IsDoublesEqual(0.0))
                                        {
                                            currentRun.Append(info.Dimension.References[i]);
                                        }
                                    }

                                    if (i != lastNonZeroIndex)
                                    {
                                        continue;
                                    }

                                    currentRun.Append(info.Dimension.References[i + 1]);
                                    if (!segment.Value.Value.IsDoublesEqual(0.0))
                                    {
                                        runs.Add(currentRun);
                                    }
                                }

                                // A run of N references measures N - 1 segments, and the split
                                // goes ahead only when at least one run reaches the minimum
                                // segment count.
                                if (runs.Any((ReferenceArray x) => x.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit))
                                {
                                    var splitFailed = false;
                                    var line = info.Dimension.Curve as Line;
                                    var referenceArray = new ReferenceArray();
                                    var leftoverReferences = new List<Reference>();
                                    // Runs below the minimum are not dimensioned on their own;
                                    // their references gather in referenceArray and are written as
                                    // one leftover dimension before the next qualifying run or
                                    // after the loop.
                                    foreach (var run in runs)
                                    {
                                        if (run.Size - 1 >= settings.MinimumNumberOfEqualSegmentsToSplit)
                                        {
                                            Dimension runDimension;
                                            if (dt != null)
                                            {
                                                // Each new dimension uses the original dimension's
                                                // line, so all pieces stay on the same dimension
                                                // line.
                                                runDimension = v.Document.Create.NewDimension(v, line, run, dt);
                                            }
                                            else
                                            {
                                                runDimension = v.Document.Create.NewDimension(v, line, run);
                                            }

                                            if (tr != null)
                                            {
                                                // Regeneration is only forced when an outer
                                                // transaction is in use, so the new segment values
                                                // can be checked below.
                                                v.Document.Regenerate();
                                            }

                                            // A dimension with minus segments fails the whole
                                            // split for this source dimension and stops building
                                            // further pieces.
                                            if (runDimension.HasMinusSegments())
                                            {
                                                splitFailed = true;
                                                break;
                                            }

                                            if (runDimension != null && info.Dimension.NumberOfSegments >= settings.MinimumNumberOfEqualSegmentsToSplit)
                                            {
                                                result.Add(runDimension);
                                                if (runDimension.AreDimesionSegmentsEqual())
                                                {
                                                    // When every segment of the new dimension is equal,
                                                    // a built-in parameter is set to 2 on it.
                                                    runDimension.SetParameterValue((BuiltInParameter)(-1004514), 2);
                                                }
                                            }

                                            // A single leftover reference cannot form a dimension,
                                            // so nothing is built until at least two have
                                            // gathered.
                                            if (referenceArray.Size <= 1)
                                            {
                                                continue;
                                            }

                                            Dimension leftoverDimension = null;
                                            if (dt != null)
                                            {
                                                leftoverDimension = v.Document.Create.NewDimension(v, line, referenceArray, dt);
                                            }
                                            else
                                            {
                                                leftoverDimension = v.Document.Create.NewDimension(v, line, referenceArray);
                                            }

                                            if (leftoverDimension.HasMinusSegments())
                                            {
                                                splitFailed = true;
                                                break;
                                            }

                                            if (tr != null)
                                            {
                                                v.Document.Regenerate();
                                            }

                                            if (leftoverDimension != null)
                                            {
                                                result.Add(leftoverDimension);
                                            }

                                            // After a leftover dimension is written, both the
                                            // reference array and the duplicate list are reset, so
                                            // references are not reused in the next leftover
                                            // group.
                                            referenceArray = new ReferenceArray();
                                            leftoverReferences = new List<Reference>();

                                            continue;
                                        }

                                        foreach (Reference r in run)
                                        {
                                            // Adjacent runs share their boundary reference, so
                                            // duplicates are detected by stable representation and
                                            // each reference is added only once.
                                            if (!leftoverReferences.Any((Reference x) => x.ConvertToStableRepresentation(v.Document) == r.ConvertToStableRepresentation(v.Document)))
                                            {
                                                referenceArray.Append(r);
                                                leftoverReferences.Add(r);
                                            }
                                        }
                                    }

                                    if (splitFailed)
                                    {
                                        SubTransactionUtilities.RollBack(trEq);
                                        continue;
                                    }

                                    // References left after the last qualifying run become a final
                                    // dimension, again only when there are at least two.
                                    if (referenceArray.Size > 1)
                                    {
                                        Dimension finalDimension = null;
                                        if (dt == null)
                                        {
                                            finalDimension = v.Document.Create.NewDimension(v, line, referenceArray);
                                        }
                                        else
                                        {
                                            finalDimension = v.Document.Create.NewDimension(v, line, referenceArray, dt);
                                        }

                                        if (finalDimension.HasMinusSegments())
                                        {
                                            splitFailed = true;
                                        }
                                        else if (finalDimension != null)
                                        {
                                            result.Add(finalDimension);
                                        }
                                    }

                                    if (splitFailed)
                                    {
                                        SubTransactionUtilities.RollBack(trEq);
                                        continue;
                                    }

                                    // The original dimension is deleted only after all of its
                                    // pieces were created.
                                    DocumentUtils.DeleteElement(info.Dimension);
                                }

                                continue;
                            }
                            finally
                            {
                                // The finally block commits the sub-transaction on every path out
                                // of the try, including the continue statements.
                                SubTransactionUtilities.Commit(trEq);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Updates the progress comment only when messages are enabled and the progress window is
        /// shown; any error is ignored.
        /// </summary>
        private void ProgressMessage(string message)
        {
            try
            {
                if (_showProgressMessages && Progress.IsShown)
                {
                    Progress.SetComment(message);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds every given dimension and text note to the section's stored dimension record as a
        /// manual instance, then persists the record to the view. A failure anywhere drops the
        /// whole update silently.
        /// </summary>
        private static void PesistDimensionsToView(ViewSection v, List<Dimension> dims, List<Element> CreatedTextNotes)
        {
            try
            {
                var viewDimensions = ViewDimensions.GetViewDimensions(v);
                foreach (var dim in dims)
                {
                    viewDimensions.DimensionInstances.Add(new ViewDimensionInstance(FrameDimensionInstanceType.Manual, dim));
                }

                foreach (var item in CreatedTextNotes)
                {
                    viewDimensions.DimensionInstances.Add(new ViewDimensionInstance(FrameDimensionInstanceType.Manual, item));
                }

                viewDimensions.Persist(v);
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Does nothing unless view geometry is in use. The active view cannot be changed while a
        /// transaction is open, so _tr is committed first. The view v is made active and the
        /// previously stored _active view is restored right after. The finally block then prepares
        /// and restarts _tr, so callers still have an open transaction afterwards.
        /// </summary>
        private void SetActiveView(View v)
        {
            try
            {
                if (CopiedGeometryHelper.SM_USE_VIEW_Geometry)
                {
                    _tr.Commit();
                    try
                    {
                        var uIDocument = new UIDocument(v.Document);
                        uIDocument.ActiveView = v;
                        uIDocument.ActiveView = _active;
                    }
                    finally
                    {
                        AssemblyCreator.SetAssemblyTransactionPreprocessor(ref _tr);
                        _tr.Start();
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Assumes every view belongs to the first view's document. Tags recorded under
        /// "SmartViewTags" are deleted in each view before new smart tags are added for all views
        /// in one call using the shared transaction _tr.
        /// </summary>
        private void DoSmartTagging(List<View> views, IViewConfig c)
        {
            if (views != null && views.Count > 0)
            {
                var document = views.FirstOrDefault().Document;
                var uidoc = new UIDocument(document);
                foreach (View view in views)
                {
                    ViewTags.GetViewTags(view, "SmartViewTags").DeleteTags(uidoc.Document);
                }

                SmartTagsConfigManager.AddSTags(views, c, _tr, document, null, null, uidoc, null, null);
            }
        }
        
        /// <summary>
        /// Acts only when the config has a tag template with CreateTag set. Candidates are limited
        /// to elements visible in the view that the skip predicate does not exclude. The first call
        /// tags only the second candidate. The second call tags the third candidate onward and
        /// records those tags under "AssemblyTags". Each call has its own catch, so a failure in
        /// one does not stop the other.
        /// </summary>
        private static void TagElements(List<Rebar> rbs, List<Element> elements, ViewSection v, AssemblyViewConfigItem c, bool tagWithLeaders)
        {
            try
            {
                if (c?.TagTemplate != null && c.TagTemplate.CreateTag)
                {
                    ICollection<ElementId> visibleIds = new FilteredElementCollector(v.Document, v.Id).WhereElementIsNotElementType().ToElementIds();
                    var skipElementTags = DoNotTagElementsWitSpecialParameters.GetSkipElementTaggingPredicate();
                    List<Element> elementsToTag = (from x in elements
                        where visibleIds.Contains(x.Id) && !skipElementTags(x)
                        select x).ToList();
                    try
                    {
                        TagsDimensionManager.CreateTags(v.Document, v, TagMode.TM_ADDBY_CATEGORY, tagWithLeaders, TagOrientation.Horizontal, (from x in elementsToTag.Skip(1).Take(1)
                            select x).ToList(), false, null, null, true, false);
                    }
                    catch
                    {
                    }

                    try
                    {
                        var viewTags = ViewTags.GetViewTags(v, "AssemblyTags");
                        TagsDimensionManager.CreateTags(v.Document, v, TagMode.TM_ADDBY_CATEGORY, tagWithLeaders, TagOrientation.Horizontal, elementsToTag.Skip(2).ToList(), false, null, viewTags, false, false);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Returns true only when a matching dimensioning settings object was found and applied; a
        /// null config, no match or any exception gives false.
        /// </summary>
        private bool SetSettings(AssemblyViewConfigItem c)
        {
            try
            {
                if (c != null)
                {
                    var smartAssembliesDimensioningSettingsVm = GetSmartAssembliesDimensioningSettingsVm(c);
                    if (smartAssembliesDimensioningSettingsVm != null)
                    {
                        SetSettings(smartAssembliesDimensioningSettingsVm);
                        return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }
        /// <summary>
        /// Finds the first stored settings object whose GUID equals the template's dimensioning
        /// GUID, or null when none matches.
        /// </summary>
        private SmartAssembliesSettingsVM GetSmartAssembliesDimensioningSettingsVm(AssemblyViewConfigItem c)
        {
            var dimConfig = c.DimensioningTemplate;
            return _dimesniningConfigs.Find((SmartAssembliesSettingsVM x) => x.GUID == dimConfig.DimensioningGUID.GUID);
        }
        
        /// <summary>
        /// Stores the settings and rebuilds the steel, concrete and geometry visibility filters
        /// from the settings' lists. The same settings are also passed to _config.
        /// </summary>
        private void SetSettings(SmartAssembliesSettingsVM settings)
        {
            _settings = settings;
            _visibilityFilterForHostedSteel = new VisibilityFilter(settings.VisibilitySteelDetails);
            _visibilityFilterForHostedConcrete = new VisibilityFilter(settings.VisibilityConcreteDetails);
            _visibilityFilterForGeometry = new VisibilityFilter(settings.MainElementPriorities);
            _config.Settings = settings;
        }
        /// <summary>
        /// Reverses SetSectionFilter: view geometry is turned off only when the global flag limits
        /// it to section views, and the section filter is cleared on all three visibility filters.
        /// </summary>
        private void ResetSectionFilter()
        {
            try
            {
                if (GLOBAL_DIMENSION_SETTINGS.USE_VIEW_GEOMETRY_ONLY_FOR_SECTION_VIEWS)
                {
                    CopiedGeometryHelper.SM_USE_VIEW_Geometry = false;
                }

                _visibilityFilterForHostedConcrete.SetSectionFilter(null);
                _visibilityFilterForGeometry.SetSectionFilter(null);
                _visibilityFilterForHostedSteel.SetSectionFilter(null);
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// One view-box filter built from this section is shared by all three visibility filters.
        /// Unlike the reset, this method has no catch, so errors reach the caller.
        /// </summary>
        private void SetSectionFilter(ViewSection v)
        {
            var viewBoxFilter = new ViewBoxFilter(v);
            _visibilityFilterForGeometry.SetSectionFilter(viewBoxFilter);
            _visibilityFilterForHostedConcrete.SetSectionFilter(viewBoxFilter);
            _visibilityFilterForHostedSteel.SetSectionFilter(viewBoxFilter);
            if (GLOBAL_DIMENSION_SETTINGS.USE_VIEW_GEOMETRY_ONLY_FOR_SECTION_VIEWS)
            {
                CopiedGeometryHelper.SM_USE_VIEW_Geometry = true;
            }
        }
    }
}
