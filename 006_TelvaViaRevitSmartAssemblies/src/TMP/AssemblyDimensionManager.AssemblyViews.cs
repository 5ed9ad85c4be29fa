/*
 * Annotates an assembly's views after they exist: it optionally places grid annotations, prunes
 * elements that can no longer be read, applies the global and per-view dimension settings, then
 * walks each group of assembly views in a fixed order. For each view it parses the main element's
 * cuts into `_ec`, filters out small holes and cuts, creates the section dimensions and tags the
 * rebars. One `ElementCutsParser` in `_cp` serves every view, and its position vectors are
 * replaced before each parse. A second static helper stamps each assembly element with the
 * creation time and the configuration name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Tallenex.Mui;
using TelvaVia.ElementExtentions;
using TelvaVia.ElementUtils;
using TelvaVia.CommonControls;
using TelvaVia.Common;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Views.Annotations;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Utilities;
using Localization = Tallenex.Mui.Localization;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {
        /// <summary>
        /// Adds grid annotations, dimensions and rebar tags to every view of one assembly.
        /// A failure in one view stops the remaining views; it goes to the assembly report, and the
        /// original active view and the grid annotation lengths are still put right.
        /// </summary>
        public void CreateDimensions(
            DefaultWorkShopmanager dConfig, List<Element> elements, Element mainAssemblyElement, List<View> allViews,
            AssemblyInstance assembly, bool showProgressMessages, bool isFreeViews, bool updateByDc)
        {
            // Stays null when `isFreeViews` is true, so grid annotations are neither placed nor
            // resized; both later calls use `?.` for that reason.
            GridAnnotationPlacer gap = null;
            if (!isFreeViews)
            {
                gap = new GridAnnotationPlacer();
                // Grid annotations are placed before any view is aligned or dimensioned; their
                // lengths are only adjusted once all views are done, in the success path or in the
                // catch.
                gap.PlaceGridAnnotations(new FramingHost(mainAssemblyElement), allViews, dConfig.AssemblyViewsConfig);
            }

            // The assembly transform is read once and handed to the single parser used for all
            // views.
            var transForm = assembly.GetTransform();
            bool isFirstParse = true;
            _showProgressMessages = showProgressMessages;

            #region remove invalid elements

            // Any exception in this clean-up is swallowed, and `elements` is then used as it
            // stands, which may include elements already pruned.
            try
            {
                List<Element> fams = new List<Element>();
                List<int> removeIndices = new List<int>();

                int n = -1;
                foreach (Element e in elements)
                {
                    n++;

                    // Reading `Document` serves as a probe: if the getter throws, the element
                    // counts as unusable and its index `n` is recorded. `n` grows once per
                    // element, so each index is recorded at most once and the list stays in
                    // ascending order.
                    try
                    {
                        Document doc = e.Document;
                    }
                    catch
                    {
                        removeIndices.Add(n);
                    }

                    try
                    {
                        if (e is FamilyInstance)
                        {
                            if ((e as FamilyInstance).Symbol.Family.Name == "I_Gravity_Center" ||
                                (e as FamilyInstance).Symbol.Family.Name == "M_Gravity_Center") fams.Add(e);
                        }
                    }
                    catch
                    {
                    }
                }

                if (removeIndices.Count > 0)
                {
                    // Indices are removed from the highest down so that earlier positions do not
                    // shift. For five elements with bad indices [1, 3], removing 3 and then 1
                    // drops the right two, whereas removing 1 first would move the old item 3 to
                    // position 2.
                    for (int i = removeIndices.Count - 1; i >= 0; i--) elements.RemoveAt(removeIndices[i]);
                }
            }
            catch
            {
            }

            #endregion

            // The configuration is made current globally before any settings are read from
            // `_config` below.
            GLOBAL_DIMENSION_SETTINGS.SetCurrentConfigurationT4R(dConfig);

            try // change main settings
            {
                var avc = dConfig.AssemblyViewsConfig;

                // This is a static flag, so the value chosen here also governs every later face
                // filtering in the process until something sets it again.
                DimensionSystem.Faces.FacesUtilities.FILTER_BY_MATERIAL = _config.Settings.FilterMainElementFacesByMaterial;
                // The base settings are applied first. Each view's `SetSettings(item)` call later
                // applies that view's parameters on top of them.
                SetSettings(_config.Settings);

                // Without an assembly views configuration, no view is parsed, dimensioned or
                // tagged, `_active` is not captured, and the grid annotation lengths are not
                // updated on this path.
                if (avc != null)
                {
                    var element = mainAssemblyElement;
                    // One parser is built for the main element and reused for every view. Each
                    // loop assigns `_cp.Pv` before calling `Parse`, so the parse follows that
                    // view's orientation.
                    _cp = new ElementCutsParser(element, null, _config.Settings, transForm, true, false);

                    // The active view is captured before the loops switch views, so it can be
                    // restored afterwards or after a failure.
                    _active = element.Document.ActiveView;
                    // The flat view list is grouped by kind. Each group below is checked for null
                    // and for emptiness before its loop runs.
                    AssemblyInstanceViews asi = new AssemblyInstanceViews(allViews);


                    // Views are aligned to the template assembly unless this run comes from the
                    // smart assemblies tool. An update driven by `updateByDc` aligns them in
                    // either case.
                    if (!GLOBAL_SETTINGS.IsSmartAssembliesTool || updateByDc)
                    {
                        new AlignViewsByTemplateAssembly().Align(allViews, dConfig, assembly);
                    }

                    // Rebars, rebars in system and rebar containers are split out of the pruned
                    // element list by runtime type. Only `_rebars` is passed to `TagElements` in
                    // this method.
                    _rebars = elements.FindAll(x => x is Rebar).Cast<Rebar>().ToList();
                    _rebarsInSystem = elements.FindAll(x => x is RebarInSystem).Cast<RebarInSystem>().ToList();
                    _rebarContainers = elements.FindAll(x => x is RebarContainer).Cast<RebarContainer>().ToList();


                    #region parse views and create dimensions

                    // Every group follows the same sequence: build position vectors, fetch the
                    // view's configuration item, and, only if `SetSettings` accepts it, set the
                    // section filter, activate the view, parse, filter and dimension. Rebar
                    // tagging runs whether or not the settings were accepted.
                    if (asi.ElevationFront != null && asi.ElevationFront.Count > 0)
                    {
                        foreach (ViewSection view in asi.ElevationFront)
                        {
                            var pv = new PositionVectors(view, RevitAssemblyViewType.ElevationFront, isFirstParse);

                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            // A false result skips dimensioning for this view, but `TagElements`
                            // below still runs with the same `item`.
                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                // The parse runs only after the section filter is set and the view
                                // is active, and its result replaces `_ec` from the previous view.
                                _ec = _cp.Parse(view, _config.Settings);

                                // Three passes trim `_ec` using the view's top and right vectors.
                                // The first removes holes and openings against the opening
                                // threshold. The second removes `StandartCut` items of the
                                // standard subtype against the standard threshold. The third
                                // removes `Cut` items of the non-standard subtype against its own
                                // threshold.
                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                // Front, back, left, right and section A views pass false for both
                                // trailing flags. Top, bottom and plan views set the first flag,
                                // and section B views set the second.
                                CreateDetailSectionDimension(view, elements, element, pv, item, false, false);
                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }


                    if (asi.ElevationBack != null && asi.ElevationBack.Count > 0)
                    {
                        foreach (ViewSection view in asi.ElevationBack)
                        {
                            // The back elevation repeats the front sequence exactly, differing
                            // only in the view type handed to `PositionVectors`.
                            var pv = new PositionVectors(view, RevitAssemblyViewType.ElevationBack, isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);
                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                CreateDetailSectionDimension(view, elements, element, pv, item, false, false);
                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }

                    if (asi.ElevationTop != null && asi.ElevationTop.Count > 0)
                    {
                        foreach (ViewSection view in asi.ElevationTop)
                        {
                            // Top views map to `RevitAssemblyViewType.Top`, not to an elevation
                            // type, and dimension with the first trailing flag set to true.
                            var pv = new PositionVectors(view, RevitAssemblyViewType.Top, isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);
                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));
                              
                                CreateDetailSectionDimension(view, elements, element, pv, item, true, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }

                    if (asi.ElevationBottom != null && asi.ElevationBottom.Count > 0)
                    {
                        foreach (ViewSection view in asi.ElevationBottom)
                        {
                            // Bottom views mirror the top views, using
                            // `RevitAssemblyViewType.Bottom` and the same flags.
                            var pv = new PositionVectors(view, RevitAssemblyViewType.Bottom, isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                               
                                CreateDetailSectionDimension(view, elements, element, pv, item, true, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }

                    if (asi.ViewSectionLeft != null && asi.ViewSectionLeft.Count > 0)
                    {
                        foreach (ViewSection view in asi.ViewSectionLeft)
                        {
                            var pv = new PositionVectors(view, RevitAssemblyViewType.ElevationLeftSide, isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));


                                // `mainAssemblyElement` is the same reference as `element` above,
                                // so this call dimensions the same element as the front and back
                                // loops do.
                                CreateDetailSectionDimension(view, elements, mainAssemblyElement, pv, item, false, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }

                    if (asi.ViewSectionRight != null && asi.ViewSectionRight.Count > 0)
                    {
                        foreach (ViewSection view in asi.ViewSectionRight)
                        {
                            // In this loop the configuration item is fetched first, and the
                            // position vectors are built and assigned to `_cp.Pv` only when the
                            // settings apply. The other loops assign them unconditionally.
                            var item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                var pv = new PositionVectors(view, RevitAssemblyViewType.ElevationRightSide, isFirstParse);
                                _cp.Pv = pv;
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                CreateDetailSectionDimension(view, elements, mainAssemblyElement, pv, item, false, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }
                    }

                    if (asi.ElevationPlan != null && asi.ElevationPlan.Count > 0)
                    {
                        foreach (ViewSection view in asi.ElevationPlan)
                        {
                            // Plan views take their view type from
                            // `AssemblyViewConfigItem.GetViewType(view)` rather than from a fixed
                            // constant, as section A and B views also do.
                            var pv = new PositionVectors(view, AssemblyViewConfigItem.GetViewType(view), isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                CreateDetailSectionDimension(view, elements, element, pv, item, true, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                            // For plan views the section filter is reset after every view, inside
                            // the loop. Sections A and B reset it once, after their whole loop.
                            ResetSectionFilter();
                        }
                    }

                    if (asi.ViewSectionA != null && asi.ViewSectionA.Count > 0)
                    {
                        foreach (ViewSection view in asi.ViewSectionA)
                        {
                            var pv = new PositionVectors(view, AssemblyViewConfigItem.GetViewType(view), isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                CreateDetailSectionDimension(view, elements, mainAssemblyElement, pv, item, false, false);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }

                        // Runs once after all section A views have been processed, and only when
                        // the group was non-empty.
                        ResetSectionFilter();
                    }

                    if (asi.ViewSectionB != null && asi.ViewSectionB.Count > 0)
                    {
                        foreach (ViewSection view in asi.ViewSectionB)
                        {
                            var pv = new PositionVectors(view, AssemblyViewConfigItem.GetViewType(view), isFirstParse);
                            _cp.Pv = pv;
                            AssemblyViewConfigItem item = avc.GetViewParameters(view);

                            if (SetSettings(item))
                            {
                                ProgressMessage(string.Format(Localization.GetString("messageCreatingViewDimensions"),
                                    view.Name));
                                SetSectionFilter(view);
                                SetActiveView(view);

                                _ec = _cp.Parse(view, _config.Settings);

                                _ec.FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionOpeningHoleIfGreaterThan);
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionStandardCutIfGreaterThan, CutSubType.Standart, typeof(StandartCut));
                                _ec.FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(view.Document, pv.Top, pv.Right,
                                    _config.Settings.DimensionNonStandardCutIfGreaterThan, CutSubType.NonStantart, typeof(Cut));

                                // Section B is the only group that sets the second trailing flag
                                // of `CreateDetailSectionDimension`.
                                CreateDetailSectionDimension(view, elements, element, pv, item, false, true);

                            }

                            TagElements(_rebars, elements, view, item, avc.TagWithLeaders);
                        }

                        ResetSectionFilter();
                    }

                    // Smart tagging runs once over every assembly view, after all per-view
                    // dimensioning and rebar tagging is finished.
                    DoSmartTagging(asi.AllViews, avc);

                    #endregion

                    // Restores the view that was active before the loops.
                    SetActiveView(_active);
                    // Grid annotation lengths are adjusted only after every view has been
                    // dimensioned, and only if annotations were placed at the start.
                    gap?.UpdateGridAnnotationLength(assembly.Document);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the assembly report, as a common warning. The
                // stack trace is not logged.
                AssemblyErrorLoger.Log(ReportItemType.Other_Common_Warning, ex.Message);
                SetActiveView(_active);
                gap?.UpdateGridAnnotationLength(assembly.Document);
            }
        }

        /// <summary>
        /// Writes two values to each element: the timestamp into the `ASSEMBLY_CREATED` parameter,
        /// and the configuration name into the `SDC` parameter.
        /// </summary>
        public static void SetSharedParameterValues(List<Element> elements, DefaultWorkShopmanager dConfig,
            DateTime timeCreatedUpdated)
        {
            // The try wraps the whole loop, so an exception on one element silently skips that
            // element and every element after it. Elements written before the failure keep their
            // new values.
            try
            {
                foreach (var el in elements)
                {
                    // `DateTime.ToString()` with no format uses the current culture, so the stored
                    // text depends on the machine's regional settings.
                    ParameterUtilsAc.SetParameterValue(el, GLOBAL_SETTINGS.ASSEMBLY_CREATED,
                        timeCreatedUpdated.ToString());
                    ParameterUtilsAc.SetParameterValue(el, GLOBAL_SETTINGS.SDC, dConfig.ConfigurationName);
                }
            }
            catch
            {
            }
        }
    }
}
