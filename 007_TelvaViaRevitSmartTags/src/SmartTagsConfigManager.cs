/*
 * Places Revit tags in views according to saved tagging configurations, and stores the created
 * tags on each view under the name SmartViewTags. AddSTags picks a configuration for each view,
 * either from the view config's template GUID or through a dialog shown once. It collects the
 * view's elements in the categories the configuration's rules name, and commits and restarts the
 * transaction around each switch of the active view. CreateSTags then works per element: it
 * classifies the element's direction against the view plane, selects the matching tagging details,
 * creates a tag, pushes it to the preferred side, shifts it off earlier tags and applies the
 * configured offsets. The geometry helpers read static fields that InitalizeByView resets for
 * every view. Rule filtering reads the filter provider and built-in filters that TryInitialize or
 * ShowStags must set up beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;

using Tallenex.Mui;
using TelvaVia.Revit.Extentions.InsertElements;
using TelvaVia.Utilities.AppDomainUtils;
using TelvaVia.Utilities.Extensions;

using TelvaVia.Common.Filtering.Common.Filters.Filters;
using TelvaVia.Common.Filtering.Implementations.FiltersBy;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.ValueProviders.Interfaces;

using TelvaVia.CommonControls.Filtering.Implementations.FiltersBy;
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.CommonControls.UI.RepositoriesUI.RepositoryManager.Views;
using TelvaVia.CommonControls.UI.TreeConfiguration;

using TelvaVia.ElementUtils;

using TelvaVia.Geometry;
using TelvaVia.Geometry.Extensions;

using TelvaVia.Repository.Common;

using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using ElementTypeGroup = TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations.ElementTypeGroup;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Providers;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;

using TelvaVia.Revit.FramingExtensions4D;

using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;

using TelvaVia.Revit.InsertExtensions.Common.EqualityComparers;

using TelvaVia.Revit.SmartTags.Tools;
using TelvaVia.Revit.SmartTags.TreeView;

using TelvaVia.Revit.WPFStyles;

using Localization = Tallenex.Mui.Localization;
using PreferredTagPosition = TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.PreferredTagPosition;
using TagginRulePositionHorizontal = TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal;
using TagginRulePositionVertical = TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>
    /// The tagging logic is all static, so the per-view geometry fields below are shared by every
    /// caller and are overwritten each time CreateSTags starts a new view.
    /// </summary>
    public class SmartTagsConfigManager : TaggingRepository, ISmartTags
    {
        /// <summary>
        /// Built from the current view's normal in InitalizeByView and asked for each element's
        /// main direction in GetElementDirectionOnPlane.
        /// </summary>
        private static ElementDirectionProvider _directionProvider;
        /// <summary>
        /// Used both to decide whether a projected direction has collapsed to zero and, wrapped in
        /// ParallelVectorEqualityComparer, as the key comparer of the view-type map.
        /// </summary>
        private static PointEqualityComparer _pointEqualityComparer;
        /// <summary>
        /// Passes through XYZ.Zero and is spanned by the view's right and up directions. Because
        /// the origin is zero, projecting a direction vector as a point gives its in-plane
        /// component directly.
        /// </summary>
        private static Plane _viewPlane;
        /// <summary>
        /// Maps the three view axes to ElementViewType. Lookups go through
        /// ParallelVectorEqualityComparer rather than exact XYZ equality, so projected directions
        /// only need to match an axis within the comparer's tolerance.
        /// </summary>
        private static Dictionary<XYZ, ElementViewType> _elementViewTypeDirection;
        private UIApplication _uiApp;

        /// <summary>
        /// Static, so it survives between runs. It is written only when the user confirms the
        /// selection dialog, and it preselects that configuration by name the next time the dialog
        /// opens.
        /// </summary>
        public static string LastSelectedTaggingConfigName { get; set; } = null;



        /// <summary>
        /// Instance entry point that forwards to AddSTags with no pre-creation callback and no
        /// UIDocument. Passing uiApp still enables view switching, because AddSTags then takes the
        /// active UIDocument from it.
        /// </summary>
        public void AddSmartTagsFromViewConfig(List<Autodesk.Revit.DB.View> allViewsOfHost, IViewConfig viewConfig, Transaction tr, Autodesk.Revit.DB.Document doc, UIApplication uiApp =null, List<Element> elsToTag = null, List<Element> elsForParts = null)
        {
            AddSTags(allViewsOfHost, viewConfig, tr, doc, null, uiApp, null, elsToTag, elsForParts);
        }
        /// <summary>
        /// Only elevation, section and detail view types receive tags. Top, isometric, schedule,
        /// part, list, plain LongLevation and unset views are skipped, and so is any enum value not
        /// listed here, through the default branch.
        /// </summary>
        private static bool IsViewTypeForTagging(IViewConfigItem sviewItem)
        {
            switch (sviewItem.AssemblieViewType)
            {
                case RevitAssemblyViewType.TopView:
                case RevitAssemblyViewType.Aisometric:
                case RevitAssemblyViewType.Schedule:
                case RevitAssemblyViewType.Part:
                case RevitAssemblyViewType.Nothing:
                case RevitAssemblyViewType.Not_selected:
                case RevitAssemblyViewType.ListOfAssemblies:
                case RevitAssemblyViewType.LongLevation:
                    return false;
                case RevitAssemblyViewType.LongLevationTransvers:
                case RevitAssemblyViewType.FrontOrRight:
                case RevitAssemblyViewType.SideOrLeft:
                case RevitAssemblyViewType.Transvers:
                case RevitAssemblyViewType.LongLevationTop:
                case RevitAssemblyViewType.TransversTop:
                case RevitAssemblyViewType.TopElevation:
                case RevitAssemblyViewType.FrontElevation:
                case RevitAssemblyViewType.SideElevation:
                case RevitAssemblyViewType.TransversSectionDetail:
                case RevitAssemblyViewType.LongitudinalSectionDetail:
                case RevitAssemblyViewType.Detail:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// When tr is null, GlobalTransaction.Transaction is used everywhere a transaction is
        /// needed. If a UIDocument is available, that transaction is committed and restarted
        /// several times during the run, so the caller gets it back started, but the work done
        /// before each commit can no longer be rolled back through it.
        /// </summary>
        public static void AddSTags(List<Autodesk.Revit.DB.View> allViewsOfHost, IViewConfig viewConfig, Transaction tr, Autodesk.Revit.DB.Document doc, Action doBeforeTagsCreation = null, UIApplication uiApp =null, UIDocument uiDoc =null, List<Element> elsToTag = null, List<Element> elsForParts = null)
        {
            // The config folder depends on the document's unit system, so it must be set before
            // GetTaggingConfigs reads the configurations.
            SetTaggingConfigPath(doc);
            ViewTags currentViewTags = new ViewTags();

            List<TaggingConfiguration> taggingConfigs = GetTaggingConfigs();

            Autodesk.Revit.DB.View initialView = null;
            IList<UIView> oViews = null;

            // A given uiApp overrides any uiDoc argument with the application's active UIDocument.
            if (uiApp != null)
            {
                uiDoc = uiApp.ActiveUIDocument;
            }

            // The active view and the set of open views are recorded so that, after tagging, the
            // original view can be reactivated and every view opened during the run can be closed
            // again.
            if (uiDoc != null)
            {
                initialView = uiDoc.ActiveView;
                oViews = uiDoc.GetOpenUIViews();
            }

            // Without a view config this default is used for every view when there is exactly one
            // configuration. With several, it is replaced by the dialog choice.
            TaggingConfiguration tggConfig = taggingConfigs.FirstOrDefault();
            bool configPicked = false;

            foreach (Autodesk.Revit.DB.View view in allViewsOfHost)
            {
                // Default view type for runs without a view config. It is passed on to CreateSTags
                // and from there to AvoidOverlapForTags.
                RevitAssemblyViewType vType = RevitAssemblyViewType.LongLevation;

                if (viewConfig != null)
                {
                    // A view is skipped when the config has no entry for it or when its view type
                    // does not take tags.
                    var sviewItem = viewConfig.GetIViewParameters(view);
                    if (sviewItem == null || sviewItem == null || !IsViewTypeForTagging(sviewItem))
                    {
                        continue;
                    }
                    vType = sviewItem.AssemblieViewType;
                    // The configuration is matched by comparing its ID's string form with the
                    // template GUID string. A view whose template names no loaded configuration
                    // gets no tags.
                    tggConfig = taggingConfigs.FirstOrDefault(x => x.ID.ToString() == sviewItem.TaggingTemplate.TaggingGUID.GUID);
                    if(tggConfig is null) continue;
                }
                else
                {
                    // Without a view config, the user picks a config once when more than one
                    // exists. The selection stays in tggConfig for the next views, and the
                    // dialog is not shown again. Cancelling ends the whole run with no tags.
                    if (taggingConfigs.Count > 1 && !configPicked)
                    {
                        // Each configuration is wrapped for the selection dialog. The preselected
                        // entry is the one named LastSelectedTaggingConfigName, or else the first.
                        ConfigSelectionMainView configSelectMainView = new ConfigSelectionMainView();
                        ConfigSelectionMainVM<DeserializedObjectFromFile<TaggingConfiguration>> viewModel =
                            new ConfigSelectionMainVM<DeserializedObjectFromFile<TaggingConfiguration>>(configSelectMainView);

                        List<DeserializedObjectFromFile<TaggingConfiguration>> objectConfigs = new List<DeserializedObjectFromFile<TaggingConfiguration>>();
                        foreach (var c in taggingConfigs)
                        {
                            objectConfigs.Add(new DeserializedObjectFromFile<TaggingConfiguration>(c));
                        }

                        viewModel.AvailableConfigurations = objectConfigs;
                        viewModel.CurrentConfig = viewModel.AvailableConfigurations.FirstOrDefault(x => x.Item.ConfigurationName == LastSelectedTaggingConfigName) ??
                                                  viewModel.AvailableConfigurations.FirstOrDefault();

                        configSelectMainView.Title = Localization.GetString("SelectSmartTagsConfiguration");
                        configSelectMainView.DataContext = viewModel;

                        // ShowDialog returns a nullable bool, and only an explicit true counts as
                        // confirmation. False or null takes the return branch.
                        var dialogResult = configSelectMainView.ShowDialog();
                        if (dialogResult.HasValue && dialogResult.Value)
                        {
                            // The chosen configuration is read back from the dialog's DataContext
                            // rather than from the local viewModel variable.
                            tggConfig = (configSelectMainView.DataContext as ConfigSelectionMainVM<DeserializedObjectFromFile<TaggingConfiguration>>).CurrentConfig.Item;
                            LastSelectedTaggingConfigName = tggConfig.ConfigurationName;
                            configPicked = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // The callback (an update's delete of the view's tags) runs once, before the first tags are created.
                doBeforeTagsCreation?.Invoke();
                // Clearing the delegate guarantees the callback cannot run again for later views
                // in the same call.
                doBeforeTagsCreation = null;

                // The collector is scoped to the view, so only elements visible in this view are
                // considered.
                FilteredElementCollector allElementsCollector = new FilteredElementCollector(view.Document,view.Id);

                List<BuiltInCategory> configCategories = new List<BuiltInCategory>();

                foreach (var taggingRule in tggConfig.TaggingRules)
                {
                    // A rule contributes categories only if at least one of its details names a
                    // template other than "-1". The same "-1" exclusion is applied again in
                    // GetTaggingDetails.
                    if (taggingRule.TaggingDetails.Any(x => x.TaggingTemplate.TaggingGUID.GUID != "-1"))
                    {
                        // A rule with a real category adds that category. Rules stored with
                        // INVALID fall through to the GroupId switch below.
                        if (taggingRule.Category != (int)BuiltInCategory.INVALID)
                        { 
                            configCategories.Add((BuiltInCategory)taggingRule.Category);
                        }
                        else
                        {
                            // Rules without a category use GroupId. The column group adds columns
                            // only, and the point-based, hosted, adaptive hosted and curve-based
                            // frame groups add the same framing set. Other ids add nothing.
                            switch (taggingRule.GroupId)
                            {
                                case (int)ElementTypeGroup.Column: configCategories.Add(BuiltInCategory.OST_StructuralColumns);
                                    break;
                                case (int)ElementTypeGroup.PointBased: configCategories.AddRange(new[]{BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_GenericModel, (BuiltInCategory)(-2009030)});
                                    break;
                                case (int)ElementTypeGroup.FrameCurveBased: configCategories.AddRange(new[] { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_GenericModel, (BuiltInCategory)(-2009030) });
                                    break;
                                case (int)ElementTypeGroup.Hosted: configCategories.AddRange(new[] { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_GenericModel, (BuiltInCategory)(-2009030) });
                                    break;
                                case (int)ElementTypeGroup.AdaptiveHosted: configCategories.AddRange(new[] { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_GenericModel, (BuiltInCategory)(-2009030) });
                                    break;
                            }
                        }
                    }
                }

                // Distinct keeps the first occurrence of each category, so the order in which
                // rules first mention categories survives into the sort below.
                configCategories = configCategories.Distinct().ToList();

                var categoryFilter = new ElementMulticategoryFilter(configCategories);
                // Elements are ordered by the index of their category in that list. For example,
                // with a column rule listed before a framing rule, columns are tagged first and
                // their tags claim space first during overlap avoidance. OrderBy is stable, so
                // elements of one category keep collector order.
                var allViewsElements = allElementsCollector.WherePasses(categoryFilter)
                    .OrderBy(x => configCategories.IndexOf((BuiltInCategory) x.Category.Id.IntegerValue)).ToList();


                // The tag record stored on the view is loaded and checked against the document
                // with DeleteMissingTags. New tags are then appended to it and saved back after
                // CreateSTags.
                currentViewTags = ViewTags.GetViewTags(view, @"SmartViewTags");
                currentViewTags.DeleteMissingTags(view.Document);

                if (uiDoc != null)
                {
                    // The active view can only be changed with no transaction open. The
                    // transaction is therefore committed, the view activated and refreshed, and
                    // the same transaction restarted in finally. Errors from the switch are
                    // ignored, and tagging of the view goes ahead.
                    if ((tr ?? GlobalTransaction.Transaction) != null)
                    {
                        try
                        {
                            (tr ?? GlobalTransaction.Transaction).Commit();
                            uiDoc.ActiveView = view;
                            uiDoc.RefreshActiveView();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            (tr ?? GlobalTransaction.Transaction).Start();
                        }
                    }
                }

                var viewPartProperty = view.get_Parameter((BuiltInParameter)(-1005094));
                viewPartProperty?.SetParameterValue(true);

                // CreateSTags appends to the loaded record and returns it. Persisting right after
                // means each view's record is saved before the next view is processed.
                currentViewTags = CreateSTags(view.Document, view, vType, tggConfig, TagMode.TM_ADDBY_CATEGORY, allViewsElements, tr ?? GlobalTransaction.Transaction, currentViewTags);
                currentViewTags.Persist(view, @"SmartViewTags");
            }
            // After all views: commit, restore the view that was active at the start, and close
            // every open view whose id was not open before the run. The transaction is restarted
            // in finally so the caller still holds a started transaction.
            if (uiDoc != null)
            {
                try
                {
                    (tr ?? GlobalTransaction.Transaction).Commit();
                    uiDoc.ActiveView = initialView;
                    uiDoc.RefreshActiveView();
                    foreach (var uiv in uiDoc.GetOpenUIViews())
                    {
                        if (!oViews.Any(x => x.ViewId == uiv.ViewId))
                        {
                            uiv.Close();
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    (tr ?? GlobalTransaction.Transaction).Start();
                }
            }
        }

        /// <summary>
        /// Rebuilds the shared geometry state for one view. For a view with right = X and up = Y,
        /// the normal is right × up = Z, and the map sends Z to Bottom, X to Left and Y to Front.
        /// </summary>
        private static void InitalizeByView(View view)
        {
            var right = view.RightDirection;
            var up = view.UpDirection;
            var normal = right.CrossProduct(up);
            _viewPlane = PlaneUtils.NewPlane(right, up, XYZ.Zero);
            _directionProvider = new ElementDirectionProvider(normal);
            // The view-type map is rebuilt with a fresh comparer each time, so no stale entries
            // from a previous view remain.
            _pointEqualityComparer = new PointEqualityComparer(3);
            _elementViewTypeDirection = new Dictionary<XYZ, ElementViewType>(
                            new ParallelVectorEqualityComparer(_pointEqualityComparer))
            {
                { normal, ElementViewType.Bottom },
                { right, ElementViewType.Left },
                { up, ElementViewType.Front },
            };
        }

        private static XYZ GetElementDirectionOnPlane(ElementOrLinkedElement element, Plane viewPlane)
        {
            // A null direction from the provider is passed straight through, and
            // GetElementViewType turns it into Bottom.
            XYZ direct = _directionProvider.Provide(element);

            if (direct == null)
            {
                return direct;
            }

            // Removes the component along the view normal. If something is left, the normalised
            // in-plane direction is returned.
            XYZ directionOnPlane = viewPlane.Project(direct);
            // A direction parallel to the view normal projects to nearly zero. Example: a vertical
            // element in a view with normal Z projects to (0,0,0), so the raw (0,0,1) is returned,
            // which the map classifies as Bottom.
            if (!_pointEqualityComparer.Equals(directionOnPlane, XYZ.Zero))
            {
                return directionOnPlane.Normalize();
            }

            return direct;
        }

        private static ElementViewType GetElementViewType(ElementOrLinkedElement e, Plane viewPlane, IDictionary<XYZ, ElementViewType> elementViewTypeDirection)
        {
            // Classifies an element by its in-plane direction. The result is compared with each
            // tagging detail's ViewType in GetTaggingDetails.
            XYZ direction = GetElementDirectionOnPlane(e, viewPlane);

            if (direction == null)
            {
                return ElementViewType.Bottom;
            }

            // A unit-length line from the plane origin is projected onto the plane, and the
            // projection's direction is the lookup key.
            Line onDir = Line.CreateBound(viewPlane.Origin, viewPlane.Origin + direction);
            Line projLine = viewPlane.Project(onDir, true);

            var elementViewType = ElementViewType.NotKnown;
            // A direction parallel to none of the three axes, such as a diagonal member, yields
            // NotKnown. That element then matches only details with that view type or the
            // exemptions in GetTaggingDetails.
            if (elementViewTypeDirection.ContainsKey(projLine.Direction))
            {
                elementViewType = elementViewTypeDirection[projLine.Direction];
            }

            return elementViewType;
        }

        private static bool CheckIfTagAndElementIntersects(Outline tagOutline, Element elToTag, View view,
            PlacePointInPrefferedElementEdgePosition positioner =null)
        {
            // Compares a candidate tag outline with the element's box in the view. For structural
            // framing, the box is replaced by the positioner's bottomLeft and topRight corners
            // when a positioner is given.
            var elOutline = elToTag.get_BoundingBox(view).GetOutline();

            if (positioner != null && elToTag.Category.Id.IntegerValue ==(int)BuiltInCategory.OST_StructuralFraming)
            {
                elOutline.MinimumPoint = positioner.bottomLeft;
                elOutline.MaximumPoint = positioner.topRight;
            }

            //correct element to tag outline to be in view plane
            XYZ elCorrect = (elOutline.MinimumPoint + elOutline.MaximumPoint) / 2;
            // The element box is shifted along the view direction by the signed distance between
            // the two centres, so both boxes lie at the same depth. The 3D intersection test then
            // acts as an overlap test in the view plane.
            XYZ tagCorrect = (tagOutline.MinimumPoint + tagOutline.MaximumPoint) / 2;
            double distance = elCorrect.GetDistanceInVerctorWithSign(tagCorrect, view.ViewDirection);
            elOutline.MaximumPoint += view.ViewDirection * distance;
            elOutline.MinimumPoint += view.ViewDirection * distance;

            // Intersects is called with a tolerance of 1e-7 here, against 0.01 in the tag-to-tag
            // test.
            if (tagOutline.Intersects(elOutline, 0.0000001))
            {
                return true;
            }

            return false;
        }
        private static bool CheckIfThereAreIntersectingTags(List<Outline> elementPoints, Outline outline, View view, Element elToTag)
        {
            // Returns true on the first stored outline that overlaps the candidate. An empty list
            // always gives false.
            XYZ correctPoint = (outline.MinimumPoint + outline.MaximumPoint) / 2;

            foreach (Outline o in elementPoints)
            {
                // Each stored outline is moved in place to the candidate's depth along the view
                // direction. This changes the Outline objects held in the caller's list, but only
                // along the view direction, so later in-plane tests are unaffected.
                double d = ((o.MinimumPoint + o.MaximumPoint) / 2).GetDistanceInVerctorWithSign(correctPoint, view.ViewDirection);
                o.MaximumPoint += view.ViewDirection * d;
                o.MinimumPoint += view.ViewDirection * d;

                if (outline.Intersects(o, 0.01))
                {
                    return true;
                }
            }

            return false;
        }

        private static List<TaggingDetails> GetTaggingDetails(int elCategoryId, ElementViewType vtype, Element element, TaggingConfiguration tggConfig)
        {
            // Rule groups are tried in a fixed order, and only the first branch that applies is
            // used. A curve-based, line-based framing or generic element goes to the
            // FrameCurveBased group even when a rule exists for its exact category.
            IEnumerable<TaggingRule> taggingRules = null;

            if ((elCategoryId == (int) BuiltInCategory.OST_StructuralFraming ||
                 elCategoryId == (int) BuiltInCategory.OST_GenericModel ||
                 elCategoryId == -2009030) &&
                ElementGroupingByMeasureConfig.IsFamilyCurveBased(element) &&
                ElementGroupingByMeasureConfig.IsLineBasedElement(element) &&
                !ElementGroupingByMeasureConfig.IsPointFaceBasedDetail(element) &&
                (!ElementGroupingByMeasureConfig.IsHosted(element) ||
                 !ElementGroupingByMeasureConfig.IsPointBasedElement(element)))
            {
                // This branch also requires the element not to be a point-face-based detail, and
                // not to be both hosted and point-based.
                taggingRules = tggConfig.TaggingRules.Where(x => x.GroupId == (int) ElementTypeGroup.FrameCurveBased);
            }
            else if (tggConfig.TaggingRules.Any(x => x.Category == elCategoryId))
            {
                taggingRules = tggConfig.TaggingRules.Where(x => x.Category == elCategoryId);
            }
            else if (ElementGroupingByMeasureConfig.IsColumn(element))
            {
                // Reached only when no rule names the element's category. Columns then use the
                // Column group rules.
                taggingRules = tggConfig.TaggingRules.Where(x => x.GroupId == (int) ElementTypeGroup.Column);
            }
            else if (ElementGroupingByMeasureConfig.IsPointFaceBasedDetail(element))
            {
                taggingRules = tggConfig.TaggingRules.Where(x => x.GroupId == (int) ElementTypeGroup.AdaptiveHosted);
            }
            else if (ElementGroupingByMeasureConfig.IsHosted(element) &&
                     ElementGroupingByMeasureConfig.IsPointBasedElement(element))
            {
                taggingRules = tggConfig.TaggingRules.Where(x => x.GroupId == (int) ElementTypeGroup.Hosted);
            }
            else if (ElementGroupingByMeasureConfig.IsPointBasedElement(element))
            {
                taggingRules = tggConfig.TaggingRules.Where(x => x.GroupId == (int) ElementTypeGroup.PointBased);
            }

            // No branch matched, so the element gets no tags.
            if (taggingRules == null)
            {
                return new List<TaggingDetails>();
            }

            // An element with no category that is a point-face-based detail is looked up with the
            // same category id the framing groups use, so parameter filters are taken from that
            // category.
            elCategoryId = elCategoryId == (int)BuiltInCategory.INVALID && ElementGroupingByMeasureConfig.IsPointFaceBasedDetail(element)
                ? -2009030
                : elCategoryId;
            var parametersProvider = TaggingAvailableFilterParametersProviderByCategory(elCategoryId);
            // Rules whose common filters reject the element are dropped. The Where is lazy and
            // runs only at the ToList below.
            taggingRules = taggingRules.Where(r => new TypesFilterInstance(r.CommonSettings.Filters, parametersProvider).AllowElement(element));
            
            // A detail is kept if its view type equals the element's, or if the element is a
            // column, or a part in a Front view with a Left detail, or a non-hosted point-based
            // element that is not a point-face-based detail. The template GUID must also differ
            // from "-1" in every case.
            return taggingRules.SelectMany(x => x.TaggingDetails).Where(x =>
                        (x.ViewType == vtype ||
                         ElementGroupingByMeasureConfig.IsColumn(element) ||
                         (element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Parts &&
                          x.ViewType == ElementViewType.Left && vtype == ElementViewType.Front) ||
                         (ElementGroupingByMeasureConfig.IsPointBasedElement(element) &&
                          !ElementGroupingByMeasureConfig.IsHosted(element) &&
                          !ElementGroupingByMeasureConfig.IsPointFaceBasedDetail(element))) &&
                        x.TaggingTemplate.TaggingGUID.GUID != "-1")
                .ToList();
        }

        public static List<FamilySymbol> GetTagCategoryForElement(Element element, BuiltInCategory[] tryCategory = null)
        {
            // Tag families are found by the category display name. Example: for "Assemblies" the
            // first try is "Assemblie Tags", the "ies" retry gives "Assembly Tags", and the third
            // try would be "Assemblies Tags".
            string cName = element.Category.Name;

            List<FamilySymbol> collector = new FilteredElementCollector(element.Document)
                .OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(f => f.Family.FamilyCategory.IsTagCategory == true &&
                            f.Family.FamilyCategory.Name == cName.Remove(cName.Length - 1) + @" Tags").ToList();
            // Only when the first try finds nothing, a name ending in "ies" is rewritten to end in
            // "ys" before the last letter is dropped again.
            if (collector.Count == 0 && cName.EndsWith(@"ies"))
            {
                cName = cName.Remove(cName.Length - 3) + @"ys";
                collector = new FilteredElementCollector(element.Document)
                    .OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                    .Where(f => f.Family.FamilyCategory.IsTagCategory == true &&
                                f.Family.FamilyCategory.Name == cName.Remove(cName.Length - 1) + @" Tags").ToList();
            }

            // Third try: the full category name plus " Tags", for names whose plural is not formed
            // by a trailing letter.
            if (collector.Count == 0)
            {
                collector = new FilteredElementCollector(element.Document)
                    .OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                    .Where(f => f.Family.FamilyCategory.IsTagCategory == true &&
                                f.Family.FamilyCategory.Name == cName + @" Tags").ToList();
            }

            // Last resort: tag families of each category id in tryCategory are added, accumulating
            // across all of them.
            if (collector.Count == 0)
            {
                if (tryCategory != null)
                {
                    if (tryCategory.Length > 0)
                    {

                        foreach (BuiltInCategory c in tryCategory)
                        {
                            collector.AddRange(new FilteredElementCollector(element.Document)
                        .OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                        .Where(f => f.Family.FamilyCategory.IsTagCategory == true &&
                                    f.Family.FamilyCategory.Id.IntegerValue == (int)c).ToList());
                        }
                    }
                }
            }

            return collector;
        }

        private static ViewTags CreateSTags(Autodesk.Revit.DB.Document doc, View view, RevitAssemblyViewType vType, TaggingConfiguration taggingConfiguration,
            TagMode tagMode, List<Element> elements, Transaction tr, ViewTags currentViewsPersistedTags = null)
        {
            // Leader and orientation defaults. They are overwritten by each tagging detail before
            // a tag is created.
            bool tagWithLeader = true;
            TagOrientation tagOrientation = TagOrientation.Horizontal;

            // Only non-type elements the view actually shows are tagged. Elements passed in but
            // not visible in this view are dropped before any work.
            ICollection<ElementId> visibleIds =
                new Autodesk.Revit.DB.FilteredElementCollector(view.Document, view.Id)
                    .WhereElementIsNotElementType()
                    .ToElementIds();
            List<Element> els = elements.Where(x => visibleIds.Contains(x.Id)).ToList();

            // Without a loaded record, a fresh one is used, so callers always receive a non-null
            // result.
            var currentViewTags = currentViewsPersistedTags ?? new ViewTags();

            try
            {
                // Must run before the element loop, because GetElementViewType and the direction
                // helpers read the static fields it sets.
                InitalizeByView(view);
                // Outlines of tags placed in this call. They are used for tag-to-tag overlap
                // checks, and AvoidOverlapForTags seeds the list while it is empty.
                List<Outline> elementOutlines = new List<Outline>();
                foreach (Element el in els)
                {
                    var vm = XYZ.Zero;

                    if (el.Category != null)
                    {
                        // Any exception while handling one element abandons its remaining details
                        // and moves on to the next element. Tags already created for it stay in
                        // the document.
                        try
                        {
                            // An element whose Visibility parameter holds 0 is skipped. Elements
                            // without that parameter, or with no value, are tagged.
                            var visibility = el.GetParameter(@"Visibility");
                            if (visibility is not null)
                            {
                                if (visibility.HasValue)
                                {
                                    if (visibility.AsInteger() == 0)
                                    {
                                        continue;
                                    }
                                }
                            }

                            var elementViewType = GetElementViewType(new ElementOrLinkedElement(el, doc),
                                _viewPlane,
                                _elementViewTypeDirection);

                            List<TaggingDetails> td = GetTaggingDetails(el.Category.Id.IntegerValue, elementViewType, el, taggingConfiguration);

                            // Created lazily on the first usable detail and shared by all details
                            // of this element. It is reset after the element.
                            PlacePointInPrefferedElementEdgePosition positioner = null;

                            foreach (TaggingDetails tagD in td)
                            {
                                BuiltInCategory[] categoryTries =
                                    TaggingRule.GetCategoryTagFromCategory(el.Category.Id.IntegerValue);

                                // Candidate tag types for the element. A detail is skipped when
                                // the element's category has no tag family at all.
                                List<FamilySymbol> tgFamilies = SmartTagsConfigManager.GetTagCategoryForElement(el, categoryTries);

                                if (tgFamilies.Count == 0) continue;

                                ElementId tagFamilyElId = null;
                                int id = -1;
                                // A template GUID that parses as an integer is treated as the
                                // element id of the tag type to use.
                                if (int.TryParse(tagD.TaggingTemplate.TaggingGUID.GUID, out id))
                                {
                                    tagFamilyElId = new ElementId(id);
                                }

                                // The detail is used only if its parsed id is among the candidate
                                // types, or if some candidate named "FamilyName : TypeName" equals
                                // the template name.
                                if (!(tagFamilyElId != null && tgFamilies.Any(x => x.Id.IntegerValue == tagFamilyElId.IntegerValue) ||
                                      tgFamilies.Any(x => $@"{x.FamilyName} : {x.Name}" == tagD.TaggingTemplate.TaggingGUID.Name))) continue;
                                
                                if (positioner == null)
                                {
                                    positioner = new PlacePointInPrefferedElementEdgePosition(el, view);
                                }

                                tagWithLeader = tagD.LeaderConfig.TagWithLeader;
                                tagOrientation = tagD.TagOrientation;

                                // Assembly instances are first tagged at the centre. Their head is
                                // moved to the detail's point after creation.
                                if (el is not AssemblyInstance)
                                {
                                    vm = positioner.GetPoint(tagD);
                                }
                                else
                                {
                                    vm = positioner.GetPoint(TagginRulePositionHorizontal.Center,
                                        TagginRulePositionVertical.Center);
                                }

                                //Calculate correct positions for tag and cross section
                                ITagElement tag;
                                // Rooms get a room tag at the X and Y of the point, with Z
                                // dropped. All other elements get an independent tag.
                                if (el is Autodesk.Revit.DB.Architecture.Room r)
                                {
                                    var vertex = new UV(vm.X, vm.Y);
                                    tag = new TagRoom(doc.Create.NewRoomTag(new LinkElementId(r.Id), vertex, view.Id));
                                }
                                else
                                {
                                    var itag = IndependentTagUtils.CreateTag(doc, view, el, tagWithLeader,
                                        tagMode,
                                        tagOrientation, vm);

                                    tag = new TagIndependent(itag);
                                }
                                // A tag that was not created is skipped without being recorded.
                                if (tag == null || tag.GetElement() is null)
                                {
                                    continue;
                                }
                                XYZ tagHeadPosDeltaToElementPosDelta = XYZ.Zero;

                                // For assemblies the head is moved to the detail's point. The move
                                // vector is kept so the offset test below can account for it.
                                if (el is AssemblyInstance)
                                {
                                    tagHeadPosDeltaToElementPosDelta = tag.TagHeadPosition;
                                    //Some times Revit wont tag the element in desired place, so we forcedly check if theres is new position for tag
                                    tag.TagHeadPosition = positioner.GetPoint(tagD);
                                    tagHeadPosDeltaToElementPosDelta = tag.TagHeadPosition - tagHeadPosDeltaToElementPosDelta;
                                }

                                if (tag != null)
                                {
                                    // The tag type is switched only when an element id was parsed.
                                    // A detail matched by name alone keeps the type the tag was
                                    // created with.
                                    if (tagFamilyElId != null)
                                    {
                                        tag.ChangeTypeId(tagFamilyElId);
                                    }
                                }

                                // The leader is switched off while the head is repositioned and is
                                // switched back on after the tag is recorded.
                                if (tagWithLeader && tag != null)
                                {
                                    tag.HasLeader = false;
                                }

                                //Correct tag position if preffered
                                XYZ prefferedPositionVectorOnTag =
                                    PrefferedPositionPushOutOfElement(tag.GetElement(), view, tagD,
                                        positioner.GetElementForGeometryMeasure(), tagHeadPosDeltaToElementPosDelta);
                                // Room tags are moved through their location, and other tags
                                // through their head position.
                                if (el is Room)
                                {
                                    (tag.GetElement() as RoomTag).Location.Move(prefferedPositionVectorOnTag);
                                }
                                else
                                {
                                    tag.TagHeadPosition += prefferedPositionVectorOnTag;
                                }

                                //Prevent tag overlap
                                Outline tagOutline = tag.get_BoundingBox(view).GetOutline();

                                // The tag's outline is taken after the push-out move. The overlap
                                // shift is applied to the tag and to that outline, so the outline
                                // stays in step with the tag.
                                XYZ tagOutlienDelta = AvoidOverlapForTags(doc, view, vType, elementOutlines, el, tagD, tag, tagOutline);
                                if (el is Room)
                                {
                                    (tag.GetElement() as RoomTag).Location.Move(tagOutlienDelta);
                                }
                                else
                                {
                                    tag.TagHeadPosition += tagOutlienDelta;
                                }

                                tagOutline.MinimumPoint += tagOutlienDelta;
                                tagOutline.MaximumPoint += tagOutlienDelta;

                                //correction according to pref position
                                XYZ prefPositionOffstetOffset = XYZ.Zero;

                                // Example: HorizontalOffset 0.5 with an Edge position and a
                                // push-out vector (0,0.3,0) gives (0,0.5,0). With a non-Edge
                                // position, or a zero push-out, it gives 0.5 times the view's
                                // right direction.
                                if (tagD.PreferredPosition.HorizontalOffset != 0)
                                {
                                    if (tagD.PreferredPosition.TagginRulePositionHorizontal ==
                                        TagginRulePositionHorizontal.Edge &&
                                        !prefferedPositionVectorOnTag.IsAlmostEqualTo(XYZ.Zero))
                                    {
                                        prefPositionOffstetOffset =
                                            prefferedPositionVectorOnTag.Normalize() *
                                            tagD.PreferredPosition.HorizontalOffset;
                                    }
                                    else
                                    {
                                        prefPositionOffstetOffset = view.RightDirection *
                                                                    tagD.PreferredPosition.HorizontalOffset;
                                    }
                                }

                                XYZ prefPositionOffstetOffsetVertical = XYZ.Zero;

                                // The vertical offset follows the same rule, with the view's up
                                // direction as the fallback. With both positions on Edge, both
                                // offsets point along the push-out direction and add up.
                                if (tagD.PreferredPosition.VerticalOffset != 0)
                                {
                                    if (tagD.PreferredPosition.TagginRulePositionVertical ==
                                        TagginRulePositionVertical.Edge &&
                                        !prefferedPositionVectorOnTag.IsAlmostEqualTo(XYZ.Zero))
                                    {
                                        prefPositionOffstetOffsetVertical =
                                            prefferedPositionVectorOnTag.Normalize() *
                                            tagD.PreferredPosition.VerticalOffset;
                                    }
                                    else
                                    {
                                        prefPositionOffstetOffsetVertical = view.UpDirection *
                                                                            tagD.PreferredPosition.VerticalOffset;
                                    }
                                }

                                XYZ vert = prefPositionOffstetOffset;
                                vert += prefPositionOffstetOffsetVertical;

                                // The combined offset is applied only after a trial: the moved
                                // outline must not hit the element (checked only when a position
                                // is not centred) and must not overlap earlier tags (checked only
                                // when AvoidTagOverlap is set).
                                if (!vert.IsAlmostEqualTo(XYZ.Zero))
                                {
                                    // The trial outline is the tag's current box plus the
                                    // push-out, the overlap shift, the offset and the assembly
                                    // head move.
                                    Outline tagOutlineCorrected = tag.get_BoundingBox(view).GetOutline();
                                    tagOutlineCorrected.MinimumPoint += prefferedPositionVectorOnTag;
                                    tagOutlineCorrected.MaximumPoint += prefferedPositionVectorOnTag;
                                    tagOutlineCorrected.MinimumPoint += tagOutlienDelta;
                                    tagOutlineCorrected.MaximumPoint += tagOutlienDelta;
                                    tagOutlineCorrected.MinimumPoint += vert;
                                    tagOutlineCorrected.MaximumPoint += vert;
                                    tagOutlineCorrected.MinimumPoint += tagHeadPosDeltaToElementPosDelta;
                                    tagOutlineCorrected.MaximumPoint += tagHeadPosDeltaToElementPosDelta;

                                    if (!((tagD.PreferredPosition.TagginRulePositionHorizontal !=
                                           TagginRulePositionHorizontal.Center ||
                                           tagD.PreferredPosition.TagginRulePositionVertical !=
                                           TagginRulePositionVertical.Center) &&
                                          CheckIfTagAndElementIntersects(tagOutlineCorrected, el, view, positioner) ||
                                          (tagD.PreferredPosition.AvoidTagOverlap &&
                                           CheckIfThereAreIntersectingTags(elementOutlines, tagOutlineCorrected, view,
                                               el))))
                                    {
                                        // When the offset is accepted, the trial outline replaces
                                        // the recorded one. When it is rejected, the tag keeps its
                                        // earlier position and outline.
                                        tagOutline = tagOutlineCorrected;
                                        tag.TagHeadPosition += vert;
                                    }
                                }

                                // Every placed tag is recorded for later overlap checks, whether
                                // or not its own detail avoids overlap.
                                elementOutlines.Add(tagOutline);


                                // Only tags that reach this point are added to the persisted
                                // record. The leader end condition is set before the leader is
                                // switched back on.
                                currentViewTags.TagInstances.Add(new ViewTagInstance(tag.GetElement()));
                                tag.LeaderEndCondition = tagD.LeaderConfig.LeaderEndCondition;
                                if (tagWithLeader)
                                {
                                    tag.HasLeader = true;
                                }
                            }

                            // The positioner is built from this element, so it is dropped before
                            // the next element.
                            positioner = null;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // On any failure outside the per-element handling, the tags gathered so far are still
            // returned.
            return currentViewTags;
        }
        
        private static XYZ PrefferedPositionPushOutOfElement(Element tag, View view, TaggingDetails td, Element elementToTag, XYZ tagOutlineDelta = null)
        {
            // Top and Bottom choose the view's up or down direction, Left and Right its left or
            // right. Center leaves both zero, so the result is zero.
            XYZ posVert = XYZ.Zero;
            XYZ posHoriz = XYZ.Zero;

            if (td.PreferredPosition.TagginRulePositionVertical == TagginRulePositionVertical.Top)
            {
                posVert = view.UpDirection;
            }
            if (td.PreferredPosition.TagginRulePositionVertical == TagginRulePositionVertical.Bottom)
            {
                posVert = -view.UpDirection;
            }
            if (td.PreferredPosition.TagginRulePositionHorizontal == TagginRulePositionHorizontal.Left)
            {
                posHoriz = -view.RightDirection;
            }
            if (td.PreferredPosition.TagginRulePositionHorizontal == TagginRulePositionHorizontal.Right)
            {
                posHoriz = view.RightDirection;
            }

            // Horizontal Edge is checked first. If both positions are Edge, only the horizontal
            // one is used. Edge on an element without a host falls through with that axis left at
            // zero.
            if (td.PreferredPosition.TagginRulePositionHorizontal == TagginRulePositionHorizontal.Edge && elementToTag.GetHost() != null)
            {
                elementToTag = elementToTag.GetHost();


                if (elementToTag.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                {
                    XYZ targetPosLeft = MoveToDesiredDirectioByTagBoxSize(tag, view, -view.RightDirection);
                    XYZ targetPosRight = MoveToDesiredDirectioByTagBoxSize(tag, view, view.RightDirection);

                    // For a generic-model host, the half-box moves to the left and to the right
                    // are compared, and the shorter one wins, with a tie going left.
                    return targetPosLeft.GetLength() <= targetPosRight.GetLength() ? targetPosLeft : targetPosRight;
                }

                // Other hosts use the forced search loop, which alternates sides. The result may
                // point toward the view's left even though the right direction is passed.
                return SearchForEmptyNoElmentPst(tag, view, view.RightDirection, elementToTag, true, null, tagOutlineDelta, true);
            }
            if (td.PreferredPosition.TagginRulePositionVertical == TagginRulePositionVertical.Edge && elementToTag.GetHost() != null)
            {
                elementToTag = elementToTag.GetHost();

                if (elementToTag.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                {
                    XYZ targetPosBottom = MoveToDesiredDirectioByTagBoxSize(tag, view, -view.UpDirection);
                    XYZ targetPosTop = MoveToDesiredDirectioByTagBoxSize(tag, view, view.UpDirection);

                    return targetPosBottom.GetLength() <= targetPosTop.GetLength() ? targetPosBottom : targetPosTop;
                }

                return SearchForEmptyNoElmentPst(tag, view, view.UpDirection, elementToTag, true, null, tagOutlineDelta, true);
            }

            XYZ gabPosVert = XYZ.Zero;
            XYZ gabPosHoriz = XYZ.Zero;

            // Generic models get the fixed half-box move. Other elements get a full tag extent
            // along an axis-aligned direction, or the search loop for other directions.
            if (!posVert.IsAlmostEqualTo(XYZ.Zero))
            {
                if(elementToTag.Category.Id.IntegerValue == (int) BuiltInCategory.OST_GenericModel)
                {
                    gabPosVert = MoveToDesiredDirectioByTagBoxSize(tag, view, posVert);
                }
                else
                {
                    gabPosVert = SearchForEmptyNoElmentPst(tag, view, posVert, elementToTag, true, null, tagOutlineDelta);
                }
            }

            if (!posHoriz.IsAlmostEqualTo(XYZ.Zero))
            {
                if (elementToTag.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                {
                    gabPosHoriz = MoveToDesiredDirectioByTagBoxSize(tag, view, posHoriz);
                }
                else
                {
                    gabPosHoriz = SearchForEmptyNoElmentPst(tag, view, posHoriz, elementToTag, true, null, tagOutlineDelta);
                }
            }


            // Both axes are summed. For example, Top with Right moves the tag up and to the right
            // by each axis's amount.
            return gabPosVert + gabPosHoriz;
        }
        /// <summary>
        /// Offsets the tag by half its box extent plus a 0.2 gap along an axis-aligned direction.
        /// For example, a box 1.0 wide along X gives 0.5 + 0.2 = 0.7. Any other direction uses
        /// the half extent of the box measured along that direction.
        /// </summary>
        private static XYZ MoveToDesiredDirectioByTagBoxSize(Element tag, View view, XYZ direction)
        {
            BoundingBoxXYZ tbb = tag.get_BoundingBox(view);

            // Fixed clearance added beyond half the tag box.
            double gap = 0.2;

            if (direction.IsAlmostEqualTo(XYZ.BasisZ) || direction.Negate().IsAlmostEqualTo(XYZ.BasisZ))
            {
                return direction * ((tbb.Max.Z - tbb.Min.Z) / 2 + gap);
            }

            if (direction.IsAlmostEqualTo(XYZ.BasisX) || direction.Negate().IsAlmostEqualTo(XYZ.BasisX))
            {
                return direction * ((tbb.Max.X - tbb.Min.X) / 2 + gap);
            }

            if (direction.IsAlmostEqualTo(XYZ.BasisY) || direction.Negate().IsAlmostEqualTo(XYZ.BasisY))
            {
                return direction * ((tbb.Max.Y - tbb.Min.Y) / 2 + gap);
            }

            // Example: a direction of (0.6,0.8,0) with a box 1.0 by 2.0 gives (0.6·1 + 0.8·2)/2 +
            // 0.2 = 1.3 along that direction.
            return direction * ((Math.Abs(direction.X) * (tbb.Max.X - tbb.Min.X) + Math.Abs(direction.Y) * (tbb.Max.Y - tbb.Min.Y) + Math.Abs(direction.Z) * (tbb.Max.Z - tbb.Min.Z)) / 2 + gap);
        }
        private static XYZ SearchForEmptyNoElmentPst(Element tag, View view, XYZ direction, Element elementToTag, 
            bool avoidOverlapElementToTag = true, List<Outline> elementOutlines = null, XYZ tagOutlineDelta = null, bool forceSearchLoop =false)
        {
            // Search state. Positions start at 0.01 and are tried up to 10.
            int posDelta = 1;
            int counterDelta = 1;
            double gap = 0.01;
            double maxGap = 10;

            BoundingBoxXYZ tbb = tag.get_BoundingBox(view);

            // Shortcut that skips the search. For an axis-aligned direction, the move is the full
            // tag extent, not half, and no intersection is tested.
            if (avoidOverlapElementToTag && !forceSearchLoop)
            {
                if (direction.IsAlmostEqualTo(XYZ.BasisZ) || direction.Negate().IsAlmostEqualTo(XYZ.BasisZ))
                {
                    return direction * (tbb.Max.Z - tbb.Min.Z);
                }

                if (direction.IsAlmostEqualTo(XYZ.BasisX) || direction.Negate().IsAlmostEqualTo(XYZ.BasisX))
                {
                    return direction * (tbb.Max.X - tbb.Min.X);
                }

                if (direction.IsAlmostEqualTo(XYZ.BasisY) || direction.Negate().IsAlmostEqualTo(XYZ.BasisY))
                {
                    return direction * (tbb.Max.Y - tbb.Min.Y);
                }
            }
            bool intersects;

            // An assembly with exactly one main element is tested against that element instead of
            // the assembly.
            if (elementToTag is AssemblyInstance ai)
            {
                var elsInAssembl = AssemblyUtils.GetMainElementsOfAssembly(ai);
                if (elsInAssembl.Count == 1)
                {
                    elementToTag = elsInAssembl[0];
                }
            }

            // Without sign flips, the tried offsets grow as 0.01, 0.03, 0.06, 0.10, 0.15 and so
            // on. With flips they alternate as 0.01, -0.01, 0.02, -0.02, 0.03, so both sides are
            // searched, out to ±10.
            for (double i = gap; i <= maxGap; posDelta++, i += posDelta * counterDelta * gap)
            {
                // Flips happen when searching against other tags or when the loop is forced. The
                // non-short-circuit | gives the same result as || for these two booleans.
                if (!avoidOverlapElementToTag | forceSearchLoop)
                {
                    counterDelta *= -1;
                }
                // Each try starts from the tag's box as measured on entry, shifted by the current
                // offset along the direction.
                Outline outline = tbb.GetOutline();

                outline.MinimumPoint += direction * i ;
                outline.MaximumPoint += direction * i ;

                if (avoidOverlapElementToTag)
                {
                    intersects = CheckIfTagAndElementIntersects(outline, elementToTag, view);
                }
                else
                {
                    intersects = CheckIfThereAreIntersectingTags(elementOutlines, outline, view, elementToTag);
                }

                // The first free offset is returned as a vector, which may point against the given
                // direction when flips are on.
                if (!intersects)
                {
                    return direction * i;
                }
            }

            // No free position within range, so the tag is not moved.
            return XYZ.Zero;
        }
        private static XYZ AvoidOverlapForTags(Document doc, View view, RevitAssemblyViewType vType, List<Outline> elementOutlines, Element elementToTag, TaggingDetails td , ITagElement tag, Outline tagOutline)
        {
            // Returns a zero shift unless the detail asks to avoid overlapping other tags.
            if (td.PreferredPosition.AvoidTagOverlap)
            {
                // While no tag of this run has been recorded yet, the outlines of tags already
                // stored on the view are added as obstacles. Once the list holds anything, those
                // stored tags are not reloaded.
                if (elementOutlines.Count == 0)
                {
                    var current_elements = ViewTags.GetViewTags(view, @"SmartViewTags");
                    current_elements.DeleteMissingTags(doc);

                    foreach (Element e in current_elements.GetTagElements(doc))
                    {
                        BoundingBoxXYZ box = e.get_BoundingBox(view);
                        if (box != null)
                        {
                            Outline boxOutline = box.GetOutline();
                            if (boxOutline != null)
                            {
                                elementOutlines.Add(boxOutline);
                            }
                        }
                    }
                }

                // The shift is searched perpendicular to the tag text. A horizontal tag moves
                // along the view's up direction, and any other orientation moves along its right
                // direction.
                if (CheckIfThereAreIntersectingTags(elementOutlines, tagOutline, view, elementToTag))
                {
                    XYZ horizontal = XYZ.BasisX;
                    horizontal = view.RightDirection;
                    var pc = new PositionCorrection
                    {
                        TagginPositionCorrectionDirection = TagginRulePositionCorrection.Vertical,
                        PositionCorrectionSearchDistance = 50
                    };
                    if (tag.TagOrientation == TagOrientation.Horizontal)
                    {
                        pc.TagginPositionCorrectionDirection = TagginRulePositionCorrection.Horizontal;
                        horizontal = view.UpDirection;
                    }

                    // Searches against recorded tag outlines rather than the element, so offsets
                    // alternate sides.
                    return SearchForEmptyNoElmentPst(tag.GetElement(), view, horizontal, elementToTag, false, elementOutlines);
                }
            }
            return XYZ.Zero;
        }
        
        public static void SetTaggingConfigPath(Document doc)
        {
            var pathTo = @"Smart Tags configs";
            // An empty root value from ConfigAppDomain makes this a relative path, which
            // Path.Combine leaves unrooted.
            var pathToR13 = Path.Combine(ConfigAppDomain.GetValue(@"ApplicationData_ConfigsRootPath", ""), pathTo);
            DisplayUnit documenDisplayUnit = doc.DisplayUnitSystem;
            // The unit system name is lowercased and capitalised. For example, METRIC becomes the
            // subfolder "Metric".
            string documenDisplayUnitUnit = documenDisplayUnit.ToString().ToLower();

            documenDisplayUnitUnit = documenDisplayUnitUnit.FirstLetterToUpper();
            string confPath = Path.Combine(pathToR13, documenDisplayUnitUnit);
            // CreateDirectory creates any missing levels and does nothing if the folder exists, so
            // this is repeated freely on every call.
            Directory.CreateDirectory(confPath);
            SaveTaggingConfigPath(confPath);
        }
        /// <summary>
        /// Null until InitSmartTagsConfigManager runs.
        /// TaggingAvailableFilterParametersProviderByCategory dereferences it without a check.
        /// </summary>
        static ISmartDimensionsAvailableParameterFilters TaggingAvailableFilterParametersProvider = null;
        /// <summary>
        /// Empty until initialisation, and replaced as a whole by InitSmartTagsConfigManager.
        /// </summary>
        static List<IFilterBy<Element, Parameter, object>> _builtInFilters = new List<IFilterBy<Element, Parameter, object>>();

        public static List<IFilterBy<Element, Parameter, object>> TaggingAvailableFilterParametersProviderByCategory(int category)
        {
            // A copy of the built-in filters is the fallback, so callers cannot change the shared
            // list through it.
            var ret = new List<IFilterBy<Element, Parameter, object>>(_builtInFilters);

            // The cached list is used only when it has more than one entry. A category with one
            // cached entry gets the built-in filters instead.
            if (TaggingAvailableFilterParametersProvider.CachedParametersByCategory.ContainsKey(category) &&
                TaggingAvailableFilterParametersProvider.CachedParametersByCategory[category].Count > 1)
            {
                if (!TaggingAvailableFilterParametersProvider.CachedParametersByCategory[category].Any(x => x is EmptyFilterBy<Element, Parameter>))
                {
                    // An empty filter is inserted at the front once. This changes the cached list
                    // itself, and that same list is returned.
                    TaggingAvailableFilterParametersProvider.CachedParametersByCategory[category].Insert(0, new EmptyFilterBy<Element, Parameter>());
                }

                return TaggingAvailableFilterParametersProvider.CachedParametersByCategory[category];
            }

            return ret;
        }

        public static void TryInitialize(UIApplication uiApp, ISmartDimensionsAvailableParameterFilters availableFiltersProvider = null,
            bool forceFullReload = false)
        {
            // The root path is refreshed on every call, before the config path is derived from it.
            ConfigAppDomain.SetValue(@"ApplicationData_ConfigsRootPath", FramingConfigurationPathConfigUtils.GetPathSettings().GetPath());
            SetTaggingConfigPath(uiApp.ActiveUIDocument.Document);
            // Full initialisation runs on the first call, when the active document's path changes,
            // or when it is forced. Unsaved documents have an empty PathName, so switching between
            // two of them does not reinitialise.
            if (_docpathName == null || _docpathName != uiApp.ActiveUIDocument.Document.PathName || forceFullReload)
            {
                InitSmartTagsConfigManager(uiApp, availableFiltersProvider);
                // The path is recorded only after initialisation returns, so a failed
                // initialisation is attempted again next time.
                _docpathName = uiApp.ActiveUIDocument.Document.PathName;
            }
        }
        static string _docpathName = null;

        private static void InitSmartTagsConfigManager(UIApplication uiApp, ISmartDimensionsAvailableParameterFilters availableFiltersProvider =null)
        {
            SetTaggingConfigPath(uiApp.ActiveUIDocument.Document);
            // Runs for the active document each time initialisation runs.
            LoadDocumentTagTypes(uiApp.ActiveUIDocument.Document);

            var doc = uiApp.ActiveUIDocument.Document;

            // A supplied provider is used as is. Otherwise one is built from the active document's
            // shared parameters.
            if (availableFiltersProvider != null)
            {
                TaggingAvailableFilterParametersProvider = availableFiltersProvider;
            }
            else
            {
                DocumentSharedParameterProvider sharedParamProvider =
                    new DocumentSharedParameterProvider(new TelvaVia.Common.ValueProviders.Implementations.QuickProvider<Autodesk.Revit.DB.Document>(doc));
                TaggingAvailableFilterParametersProvider =
                    new SmartDimensionsAvailableParametersProvider(uiApp.ActiveUIDocument.Document,sharedParamProvider);
            }

            // The family-name and type-name filters have their value providers replaced with
            // FamilyNameProvider and TypeNameProvider.
            var familyNameBuiltInFilter = ElementFilterByFactory.GetBuiltinParameterFilter(
               BuiltInParameter.ELEM_FAMILY_PARAM, doc, StorageType.String, ParameterType.Invalid, false);
            familyNameBuiltInFilter.ValueProvider = new FamilyNameProvider();

            var typeNameBuiltInFilter = ElementFilterByFactory.GetBuiltinParameterFilter(
                BuiltInParameter.ELEM_TYPE_PARAM, doc, StorageType.String, ParameterType.Invalid, false);
            typeNameBuiltInFilter.ValueProvider = new TypeNameProvider();

            // A new list is built, so a list handed out earlier keeps its old entries. The empty
            // filter comes first, followed by family name, type name and the further built-in
            // parameter filters in this order.
            _builtInFilters = new List<IFilterBy<Element, Parameter, object>>();
            _builtInFilters.Add(new EmptyFilterBy<Element, Parameter>());
            _builtInFilters.Add(familyNameBuiltInFilter);
            _builtInFilters.Add(typeNameBuiltInFilter);
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1002500), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1002501), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1010103), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1140422), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1010109), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1010105), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1001405), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1001205), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1010108), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1010104), doc, StorageType.String, ParameterType.Invalid, true));
            _builtInFilters.Add(ElementFilterByFactory.GetBuiltinParameterFilter(
                (BuiltInParameter)(-1001127), doc, StorageType.ElementId, ParameterType.Invalid, false));
        }
        public static bool ShowStags(UIApplication uiApp)
        {
            // Forces a full reinitialisation, so the editor always works with this document's
            // filters and config path.
            TryInitialize(uiApp, null, true);
            // The document is stored in a static global setting before the window and view models
            // are created.
            GLOBAL_SETTINGS.DocumentStatic = uiApp.ActiveUIDocument.Document;

            SetTaggingConfigPath(uiApp.ActiveUIDocument.Document);
            string prefix = @"D1CE403F-9D94-4ADE-A960-B9B98A9D57A5";
            TreeConfigMainWindow tcWindow = new TreeConfigMainWindow(prefix, true);
            TreeConfigWindowHelper.SetTemplateDictionaries(tcWindow);
            MainTreeViewModelProvider.InjectPlusMinusTabDictionary(tcWindow);
            var configFileRepository = TaggingRepository.GetRepository();

            // A single event aggregator is shared by the tree, selection and main view models so
            // that they can exchange Prism events.
            Prism.Events.EventAggregator eventAgregator = new Prism.Events.EventAggregator();
            TaggingTreeViewModel _TggTreeComponents = new TaggingTreeViewModel(tcWindow, eventAgregator, uiApp);
            TaggingTreeConfigurationSelectionViewModel _TggTreeConfigPickerComponents = new TaggingTreeConfigurationSelectionViewModel(tcWindow, _TggTreeComponents, configFileRepository, eventAgregator);

            var im = new TaggingMainTreeViewModel(tcWindow, eventAgregator, _TggTreeComponents, _TggTreeConfigPickerComponents);
            // Returns whatever the main view model's ShowView reports once the configuration
            // window closes.
            return im.ShowView();
        }
    }

}
