/*
 * Brings an existing Revit assembly and its drawing views up to date with its workshop
 * configuration. Update resolves the configuration (per-instance or by saved name) and checks that
 * its dimensioning rules still exist, prompting the user if not. It then hands over to
 * UpdateAssemblyInner, which refreshes members, the transform and views, mass and gravity point,
 * dimensions, sheets and schedules, all inside the caller's transaction. That transaction is
 * repeatedly committed and restarted whenever the active view must change. Failures in most steps
 * are caught and skipped so the rest of the update still runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Ac.AppApi;
using Tallenex.Mui;
using Ac.ProgressBar;
using TelvaVia.Common.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Repository.Configuration;
using TelvaVia.Revit.Extentions.GravityPoint;
using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific;
using TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.FramingExtensions4D.Forms;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.Classes;
using TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass;
using TelvaVia.Revit.SmartAssemblies.Core;
using TelvaVia.Revit.SmartAssemblies.Resources;
using TelvaVia.Revit.SmartAssemblies.TMP.Rebars;
using TelvaVia.Utilities.AppDomainUtils;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brite.Controls;
namespace TelvaVia.Revit.SmartAssemblies.TMP
{
	/// <summary>
	/// Stateless helpers that run one assembly update. Shared state lives in Progress,
	/// GLOBAL_DIMENSION_SETTINGS and AssemblyErrorLoger, which these methods set as they go.
	/// </summary>
	public static class AssmeblyUpdater
	{
		/// <summary>
		/// Convenience overload that builds the parameter filter provider from the assembly's
		/// document, then runs the full update.
		/// </summary>
		public static bool UpdateAssemblie(AssemblyInstance assembly, Transaction tr)
		{
			return UpdateAssemblie(assembly, tr, SmartDimensionsAvailableParametersProvider.Create(assembly?.Document));
		}

		/// <summary>
		/// Returns - whether update process result was to be interupted by user
		/// </summary>
		public static bool UpdateAssemblie(AssemblyInstance assembly, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParameterProvider)
		{
			// When an outer batch already shows the progress window, this call leaves it alone, so
			// a multi-assembly run keeps one window and one cancel state.
			var progressHandledInOuterMethod = Progress.IsShown;
			if (!progressHandledInOuterMethod)
			{
				Progress.Show(Localization.GetString("cUpdateAssemblies"), true);
				Progress.ShowCancelButton();
				Progress.SetStatus(string.Format(Localization.GetString("messageUpdatingAssembliesCount", "Updating {0} of {1} Assembly(ies). Assembly name - {2}"), 1, 1, assembly.Name));
			}

			Update(assembly, tr, documentParameterProvider);
			// Read before the window is hidden below, because cancellation is only reported while
			// the window is still shown.
			var result = Progress.IsShown && Progress.WasTerminatedByUser;
			if (!progressHandledInOuterMethod)
			{
				Progress.Hide(true);
			}
			return result;
		}

		/// <summary>
		/// Returns the configuration the assembly was finally updated with, or null when no
		/// configuration is found, the user cancels the dimensioning-rule check, or the assembly is
		/// null. Passing recreateDimensions switches to forced re-dimensioning: the rule check is
		/// skipped and the callback replaces the normal dimension placement.
		/// </summary>
		public static DefaultWorkShopmanager Update(AssemblyInstance assembly, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParameterProvider,
			Action<AssemblyViewConfig, List<Element>, List<View>, Transform> recreateDimensions = null,
			string elementMassParameterName = "Element Mass", string assemblyMassParameterName = "Assembly Mass", bool updateByDc = false)
		{
			DefaultWorkShopmanager conf = null;

			try
			{
				if (assembly != null)
				{
					AssemblyInfo info;
					// conf is filled through ref, so it stays null when there is neither an
					// instance configuration nor a saved configuration name.
					var ic = AssmeblyUpdater.GetConfiguration(assembly, out info, ref conf);

					// With no configuration, the progress window is hidden and Core.ChangeTo takes
					// over for this assembly. The window is then shown again and the normal update
					// is abandoned.
					if (conf == null)
					{
						Progress.Hide(false);
						Core.Core.ChangeTo(new List<AssemblyInstance>() { assembly }, documentParameterProvider, false);
						Progress.Show(false);
						return null;
					}
					// Members are synced before views are collected so that later steps see the
					// current member set.
					AssmeblyUpdater.UpdateMembers(assembly, conf.AssemblyViewsConfig.IncludeOpeningsToAssembly);
					var allViews = CollectorUtils.GetAllAssemblyViews(assembly);
					AssmeblyUpdater.BeforeUpdate(assembly.Document, allViews, tr);
					AssemblyErrorLoger.InitCurrentSDCName(conf.ConfigurationName);
					// An instance configuration carries its own dimensioning rule sets. Otherwise
					// every rule set cached for the document is used, and the same list goes on to
					// the dimension manager.
					var ics = ic != null && ic.IsInstanceConfiguration ?
						ic.DimensionConfigurations :
						SmartAssembliesCache.GetAllDimensioningConfigsFull(assembly.Document);

					var isForceRecreateDimMode = recreateDimensions != null;
					string prevConfigName = conf.ConfigurationName;
					bool somethingChanged = false;
					// CheckConfig can swap conf for the document's default configuration after the
					// user edits it. A false result means the user cancelled, and the update stops
					// here.
					if (!isForceRecreateDimMode && !AssmeblyUpdater.CheckConfig(ref conf, assembly, ics, ref somethingChanged))
						return null;

					// A different configuration name means the existing views were built for
					// another configuration, so they are deleted and allViews is collected again.
					if (prevConfigName != conf.ConfigurationName)
					{
						ConfigurationChanged(assembly, ref allViews);
					}
					try
					{
						GLOBAL_DIMENSION_SETTINGS.SetCurrentConfigurationT4R(conf);
						// The member rules depend on the T4R flag just set from conf, so members
						// are synced a second time when the configuration is T4R.
						if (GLOBAL_DIMENSION_SETTINGS.CurrentConfigIsT4R)
						{
							UpdateMembers(assembly, conf.AssemblyViewsConfig.IncludeOpeningsToAssembly);
						}
					}
					catch
					{

					}
					AssmeblyUpdater.UpdateAssemblyInner(assembly, recreateDimensions, ref allViews, ref info, conf, tr, documentParameterProvider, elementMassParameterName, assemblyMassParameterName, ics, updateByDc);

					// Holds when the configuration is not instance-specific (no instance
					// configuration, or one flagged as non-instance) and the configuration asks to
					// persist the setup the assembly was made with. In that case a snapshot built
					// from conf and the rule sets is stored on the assembly.
					if ((ic != null && ic.IsInstanceConfiguration == false && conf.AssemblyViewsConfig.PersistConfigurationAssemblyWasCreatedWith) ||
						(ic == null && conf.AssemblyViewsConfig.PersistConfigurationAssemblyWasCreatedWith))
					{
						AssemblyInfo.PersistAsOriginal(assembly,
							new AssemblyViewInstanceConfigFactory().Create(conf, ics));
					}
					else
					{
						// A stored non-instance configuration that no longer asks to be persisted
						// has its stored field removed. Either way, this branch writes "Instance_"
						// plus the configuration name into the SDC parameter.
						if (ic != null && ic.IsInstanceConfiguration == false &&
							conf.AssemblyViewsConfig.PersistConfigurationAssemblyWasCreatedWith == false)
						{
							AssemblyInfo.DeleteField(assembly, AssemblyPersistance.ConfigurationFieldName);
						}

						TelvaVia.ElementUtils.ParameterUtilsAc.SetParameterValue(assembly, GLOBAL_SETTINGS.SDC, "Instance_" + conf.ConfigurationName);
					}

				}
			}
			catch
			{

			}

			// Any exception above is swallowed, and conf is returned as it stood when it happened.
			return conf;
		}

		/// <summary>
		/// Returns the instance configuration, if any, and also sets info and conf. The instance
		/// configuration wins. Otherwise conf is looked up by the name saved in info, and a blank
		/// name leaves conf untouched.
		/// </summary>
		public static AssemblyViewInstanceConfig GetConfiguration(AssemblyInstance assembly, out AssemblyInfo info, ref DefaultWorkShopmanager conf)
		{
			var ic = AssemblyInfo.GetInstanceConfiguration(assembly);
			info = AssemblyInfo.Get(assembly);

			if (ic == null)
			{
				if (string.IsNullOrWhiteSpace(info.ConfigurationName) == false)

				{
					conf = AssemblyViewConfigRepository.GetConfigByName(assembly.Document, info.ConfigurationName);
				}
			}
			else
			{
				conf = ic.Configuration;
			}
			return ic;
		}

		/// <summary>
		/// Runs only when every open UI view belongs to the assembly views about to be changed. An
		/// empty set of open views also passes the All check. The active view is moved to a 3D
		/// view, and the transaction is committed first because Revit does not let the active view
		/// change while the document is being modified.
		/// </summary>
		public static void BeforeUpdate(Document doc, List<View> allViews, Transaction tr)
		{
			try
			{
				var uiDoc = new UIDocument(doc);

				if (uiDoc.GetOpenUIViews().All(x => allViews.Any(y => x.ViewId == y.Id)))
				{
					var view = CollectorUtils.GetView3D(doc, true);
					if (view != null)
					{
						try
						{
							tr.Commit();
						}
						catch
						{
						}
						// The finally block restarts the transaction even if the view switch
						// throws, so callers always get it back started. The preprocessor is
						// re-attached before Start.
						try
						{
							try
							{
								uiDoc.ActiveView = view;
							}
							catch
							{

							}
						}
						finally
						{
							try
							{
								AssemblyCreator.SetAssemblyTransactionPreprocessor(ref tr);
								tr.Start();
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Adds members reported as new for the current T4R setting and opening option. Then it
		/// removes every member whose exclude parameter is true on the instance or its type, so an
		/// element added here is dropped again when flagged.
		/// </summary>
		public static void UpdateMembers(AssemblyInstance assembly, bool includeOpeningsToAssembly)
		{
			var newMembers = SmartAssembliesAssemblyManager.GetSmartAssembliesNewMembers(assembly, GLOBAL_DIMENSION_SETTINGS.CurrentConfigIsT4R, includeOpeningsToAssembly);
			try
			{
				if (newMembers != null && newMembers.Count > 0)
				{
					AssemblyUtils.AddMembers(ref assembly, newMembers);
				}

				AssemblyUtils.RemoveMembers(ref assembly, AssemblyUtils.GetMembers(assembly).Where(x => x.GetParameterValueAsBooleanNotNullableInstanceOrType(GLOBAL_PARAMETERS.EXCLUDE_FROM_ASSEMBLY_IF_PARAMETER_TRUE)).Select(x => x.Id).ToList());
			}
			catch
			{
			}
		}

		/// <summary>
		/// Renames the assembly type to the main element's Mark. This happens only when the Mark is
		/// not blank, differs from the current name, and no other instance shares the type.
		/// Example: Mark "B12", type "B10", one instance gives the type name "B12". With a second
		/// instance, the name stays "B10".
		/// </summary>
		private static void UpdateAssemblyName(AssemblyInstance assemblyInstance, Element mainElement, Transaction tr)
		{
			try
			{
				// Commits pending changes and restarts before reading the Mark, so the rename sees
				// the document's current state.
				TelvaVia.Revit.Extentions.Utilities.TransactionUtilities.CommitAndStartAgain(tr);
				var mainElemeentTypeName = mainElement.GetParameterValueString(BuiltInParameter.ALL_MODEL_MARK);
				if (!string.IsNullOrWhiteSpace(mainElemeentTypeName) && assemblyInstance.AssemblyTypeName != mainElemeentTypeName
																&& !assemblyInstance.HasMoreThanOneAssemblyInstance())
					assemblyInstance.AssemblyTypeName = mainElemeentTypeName;
			}
			catch
			{

			}
		}
		
		/// <summary>
		/// Does the actual rebuild for one assembly, in a fixed order. It syncs the transform and
		/// views, sets mass and the gravity point, persists update info, and places dimensions,
		/// either normally or through recreateDimensions. It then restores the user's view, adjusts
		/// viewers and spot elevations, and applies sheet, schedule and take-off templates.
		/// allViews and info are updated through ref for the caller.
		/// </summary>
		public static void UpdateAssemblyInner(AssemblyInstance assembly, Action<AssemblyViewConfig, List<Element>, List<View>, Transform> recreateDimensions,
			ref List<View> allViews, ref AssemblyInfo info, DefaultWorkShopmanager conf, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParameterProvider,
			string elementMassParameterName = "Element Mass", string assemblyMassParameterName = "Assembly Mass",
			// needs to be provided by outer methods which already has collected it, to not reqauire recalculating it , speeding up memory updated
			List<SmartAssembliesSettingsVM> dimensionConfigs = null,
			bool updateByDc = false )
		{
			Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>> gravityPointItem = null;
			try
			{
				// Returns the main element and, through out, the element list (named rebars here)
				// that the mass, dimension and image steps work on.
				var members = assembly.GetMainElementOfAssembly(out var rebars);
				UpdateAssemblyName(assembly, members, tr);
				GLOBAL_DIMENSION_SETTINGS.SetCurrentConfigurationT4R(conf);

				// Returns before any view or document change when assembly creation is disabled
				// for this element list.
				if (AssemblyCreator.IsAssemblyCreationionDisabled(rebars))
					return;
				AssmeblyUpdater.BeforeUpdate(assembly.Document, allViews, tr);
				AssemblyErrorLoger.InitCurrent(assembly);
				if (conf != null)
				{
					Progress.SetTitle(Localization.GetString("cUpdateAssemblies") + ". SDC: " + conf.ConfigurationName);
					AssemblyErrorLoger.InitCurrentSDCName(conf.ConfigurationName);
				}

				conf.AssemblyViewsConfig.SetAllViewTemplates(assembly.Document);

				var assemblyConfig = conf.AssemblyViewsConfig;
				// A changed assembly transform makes views based on the old orientation invalid.
				// Views with no configuration item or with UpdateView set are deleted. The loop
				// runs backwards so RemoveAt does not shift indices still to be visited.
				if (SetAssemblyTransformCheckGizmoChanges(assembly, members, conf, out var gizmoIsAutoSetByProgram))
				{
					try
					{
						for (int i = allViews.Count - 1; i >= 0; i--)
						{
							var view = allViews[i];
							var viewParameters = assemblyConfig.
								GetViewParameters(view);
							if (viewParameters == null || viewParameters.UpdateView == true)
							{
								DocumentUtils.DeleteElement(view);
								allViews.RemoveAt(i);
							}
						}
					}
					catch
					{
					}
				}

				// Runs after the transform step so that it only sees views still in the list.
				DeleteViewsWithAgaInfoWhichHasNoConfigInXml(ref allViews, assemblyConfig);
				UpdateAssembly.DeleteDimensionsAndTags(allViews, assembly.Document, assemblyConfig);
				// If anything iteamType changed with views, which gizmo not affects, we need to update it
				UpdateAssembly.ApplyViewSettingsAndDeleteNotNeeded(assembly, ref allViews, assemblyConfig);
				// When the program set the gizmo itself, views are not re-checked against the
				// transform. Otherwise section views whose crop orientation no longer matches are
				// deleted here and rebuilt by CreateMissingViews.
				if (gizmoIsAutoSetByProgram == false)
				{
					UpdateAssemblyViewsToReflectGizmoChanged(assembly, ref allViews, assemblyConfig);
				}

				UpdateAssembly.CreateMissingViews(assembly, ref allViews, assemblyConfig);
				var uiDoc = new UIDocument(assembly.Document);
				var initiallyOpenView = uiDoc.ActiveView;
				// Views whose configuration item disables updating are kept but left out of every
				// later per-view step that uses this list.
				var allViewsToUpdate = allViews.FindAll(x => IsViewUpdateEnabled(assemblyConfig, x));

				// One timestamp is shared by the shared parameter values and the persisted
				// AssemblyInfo, so both record the same update time.
				var date = DateTime.Now;

				try
				{
					AssemblyDimensionManager.SetSharedParameterValues(new List<Element>() { assembly, members }, conf, date);

					var viewsToPersistParameters = new List<View>();
					try
					{
						// Free detail views and update-disabled views do not receive the mass
						// parameters written during the gravity calculation.
						viewsToPersistParameters = allViews.FindAll(x => AssemblyViewConfigItem.GetViewType(x) != RevitAssemblyViewType.FreeDetail);
						viewsToPersistParameters.RemoveAll(x => !IsViewUpdateEnabled(assemblyConfig, x));
					}
					catch
					{

					}

					var app = CoreStatic.UiAppStatic;
					var data = new NoSolidRebarMass(assembly, conf);
					// PreGravityMassCalculation and PostGravityMassCalculation bracket the mass
					// calculation. The same object supplies the solid function used for rebars
					// that have no solid.
					data.PreGravityMassCalculation(rebars);

                    string pathg = TelvaVia.Revit.Extentions.Utilities.LibraryUtilities.GetLibraryLocation(app.ActiveUIDocument.Document.DisplayUnitSystem,
						ConfigAppDomain.GetComponentLibaryPath(), overwriteFtLib: true);
					GravityPointManager.CalculateAssemblyMass(assembly,
						members,
						ref rebars,
						app,
						ref gravityPointItem,
						viewsToPersistParameters,
						conf.AssemblyViewsConfig.InsertGravityPoint,
						pathg,
						elementMassParameterName: elementMassParameterName, assemblyMassParameterName: assemblyMassParameterName,
						updateOnlyHostParameters: false,
						updateParametersIfValuesAreTheSame: true,
						skipInsertingInNotCurrentRevitLinks: false,
						checkIfElementMembersHasHostArea: null,
						isAllowedForGravityPointCalculation: SmartAssemblyUtils.IsElementAllowedForGravityPointCalculation,
						getRebarSolidFunction: data.GetRebarSolidFunc());
					data.PostGravityMassCalculation();
					var gravityPointCoordinatesUpdater = new GravityPointCoordinates(assembly, members);
					gravityPointCoordinatesUpdater.SetCoordinateParameters();

					FramingAssemblyUtils.SetGravityPointVisibility(assembly, conf.AssemblyViewsConfig, allViewsToUpdate);

					// Gravity point problems are logged as a warning and do not stop the update.
					if (gravityPointItem != null && gravityPointItem.Item2.Count > 0)
						AssemblyErrorLoger.Log(ReportItemType.Other_Common_Warning, gravityPointItem);
					AssemblyAreaAndGabaritManager.SetAreaAndGabarit(assembly);

					// From here on, rebars holds all assembly members rather than the list from
					// GetMainElementOfAssembly, and dimensions and rebar images use that full
					// list.
					rebars = assembly.GetMembers();
				}
				catch
				{
				}

				try
				{
					// Records the update time, the configuration's date and the configuration name
					// on the assembly. A failure here is skipped and the rest of the update
					// continues.
					info = new AssemblyInfo(date, conf.Date, conf.ConfigurationName, "-1");
					info.Persist(assembly);
				}
				catch
				{

				}

				// At the momentm, sheet copying from template views, while creating assembly, coping parameters, needs at least one dim to be created
				UpdateAssembly.CopyParametersFromTemplateViewsToCurrentViews(assembly, conf, true, updateByDc);

				if (recreateDimensions == null)
				{
					DocumentRefreshUtils.RegenerateDocument(assembly.Document);
					AssemblyDimensionManager dimensionPlacer;
					// Reuses the rule sets the caller already collected, so they are not read from
					// the document again.
					if (dimensionConfigs != null)
						dimensionPlacer = new AssemblyDimensionManager(dimensionConfigs, assembly.Document, documentParameterProvider);
					else
					{
						dimensionPlacer = new AssemblyDimensionManager(assembly.Document, documentParameterProvider);
					}
					// The dimension manager works in the same transaction, so its commits and
					// restarts stay in step with this method.
					dimensionPlacer._tr = tr;
					dimensionPlacer.CreateDimensions(conf, rebars, members, allViewsToUpdate, assembly, true, false, updateByDc);
					try
					{
						// Free detail and multi-assembly views are refreshed now, reusing the same
						// dimension placement, unless the configuration defers them to a separate
						// command.
						if (dimensionPlacer != null && !conf.AssemblyViewsConfig.CreateDetailViewsLaterWithOtherCommand)
							new SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager(
								new UIDocument(assembly.Document),
								assembly, conf, dimensionPlacer.CreateDimensions).
								Update();
					}
					catch
					{

					}
					try
					{
						if (tr != null)
						{
							// Commits so that assembly views opened during the run can be closed,
							// then restarts the transaction for the remaining steps.
							tr.Commit();
                            AssemblyHellper.CloseOpenedAssemblyViews(assembly.Document, assembly, tr, initiallyOpenView);
                            AssemblyCreator.SetAssemblyTransactionPreprocessor(ref tr);
                            tr.Start();
						}
					}
					catch
					{

					}
				}
				else recreateDimensions(assemblyConfig, rebars, allViewsToUpdate, assembly.GetTransform());


				// Even though g3d is hided then views are hided in views, g3d creates "ghost image" in view.
				ViewSectionHidingUtils.HideViewsInViews(allViewsToUpdate, assemblyConfig);


				// Generates rebar images for the full member list gathered after the mass step.
				var rebarImageService = new RebarImageService(assembly.Document, false);
				rebarImageService.GenerateImages(rebars, assemblyConfig);

				// Some view templates may return view to show 3d view, or format reinforcement in 3D by force (will do in future),
				// so we need to return view to initial
				try
				{
					// Switching the active view needs the transaction committed. It is restarted
					// afterwards with the preprocessor re-attached, as in BeforeUpdate.
					if (initiallyOpenView != null && uiDoc.ActiveView.Id != initiallyOpenView.Id)
					{
						tr.Commit();
						uiDoc.ActiveView = initiallyOpenView;
						uiDoc.RefreshActiveView();
						AssemblyCreator.SetAssemblyTransactionPreprocessor(ref tr);
						tr.Start();
					}
				}
				catch
				{

				}

				// Viewer shrinking and moving use allViews, so update-disabled views are adjusted
				// too. ExtendCropViews always runs, whether or not shrinking is on.
				if (assemblyConfig.ShrinkViewers)
				{
					var shirnker = new ShirnkViewers(assembly);
					shirnker.ShrinkExtendViewersToMiddleBetweenAssemblieAndFirstDimension(assembly.Document, allViews, assemblyConfig);
				}

				ShirnkExtendViewers.ExtendCropViews(assembly.Document, allViews, assemblyConfig);
				if (assemblyConfig.MoveSectionsBetweenAssemblieAndFirstDiemnsionInFrontView)
				{
					var sectionViewer = new MoveViewersToMidleBwteenElementAndFirstDimension(assembly.Document,
						SixBoundingPlanes.GetBoundingPlanesOfAssemblie(assembly), assemblyConfig);
					sectionViewer.Move(allViews);
				}

				if (assemblyConfig.PlaceSpotDimensionsInFrontView)
				{
					var spotDimensionsPLacer = new SpotElevationManager(allViews, members);
					spotDimensionsPLacer.Place();
				}

				// Sheet templates get the complete view list, while schedule, take-off and extents
				// templates only get the views enabled for update.
				UpdateAssembly.ApplySheetTemplateSmartAssemblies(assembly, allViews, conf,
					conf.AssemblyViewsConfig.GetAllViewsToCopyToNewSheet, true, updateByDc);
				UpdateAssembly.ApplyScheduleTemplate(assembly, allViewsToUpdate, assemblyConfig);
				UpdateAssembly.ApplyTakeOffTemplate(assembly, allViewsToUpdate, assemblyConfig);
				AssemblyCreator.CopyExtentsParameterGroupFromTemplate(allViewsToUpdate, conf, assembly.Document);

				// Logs the partial-update message once all steps have run. An uncaught exception
				// above skips it.
				AssemblyErrorLoger.Log(ReportItemType.Var_AssemblyPartialUpdatedMessage);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the assembly transform from the main element's facing direction. It returns the
		/// result of that call, which the caller treats as "the transform changed".
		/// gizmoIsAutoSetByProgram is true when front-view flipping applies to this element and the
		/// configuration enables FlipFrontView.
		/// </summary>
		private static bool SetAssemblyTransformCheckGizmoChanges(AssemblyInstance assembly, Element mainAssemblyElement, DefaultWorkShopmanager conf, out bool gizmoIsAutoSetByProgram)
		{
			bool result = false;
			gizmoIsAutoSetByProgram = false;
			try
			{
				gizmoIsAutoSetByProgram = GLOBAL_DIMENSION_SETTINGS.UseFrontViewFliping(mainAssemblyElement) && conf.AssemblyViewsConfig.FlipFrontView;

				var xyz = VectorUtils.CalculateFacingOrientation(mainAssemblyElement);
				const bool isProceedStatement = true;

				// Walls take the flip from ReverseFrontBackViews and ignore
				// gizmoIsAutoSetByProgram. Other elements flip the front view exactly when the
				// program sets the gizmo.
				if (mainAssemblyElement is Wall)
				{
					if (conf.AssemblyViewsConfig.ReverseFrontBackViews)
					{
						result = AssemblyTransformUtils.SetAssemblyTransformSmartAssemblies(assembly, xyz,
							mainAssemblyElement, AssemblyData.IsAssemblyMainElementSlopedStructuralFraming,
							isFlippedFrontView: true, isProceedStatement, updateByDc: false, isMaket: false);
					}
					else
					{
						result = AssemblyTransformUtils.SetAssemblyTransformSmartAssemblies(assembly, xyz,
							mainAssemblyElement, AssemblyData.IsAssemblyMainElementSlopedStructuralFraming,
							isFlippedFrontView: false, isProceedStatement, updateByDc: true, isMaket: false);
					}
				}
				else
				{
					result = AssemblyTransformUtils.SetAssemblyTransformSmartAssemblies(assembly, xyz,
						mainAssemblyElement, AssemblyData.IsAssemblyMainElementSlopedStructuralFraming,
						isFlippedFrontView: gizmoIsAutoSetByProgram, isProceedStatement, updateByDc: false, isMaket: false);
				}
			}
			catch
			{

			}
			return result;
		}

		/// <summary>
		/// For each section view enabled for update, computes the crop transform it should have
		/// from the current assembly transform, with its configured rotation applied on top. A view
		/// whose crop box transform differs is removed from allViews and deleted after all groups
		/// are checked. CreateMissingViews then builds it again.
		/// </summary>
		private static void UpdateAssemblyViewsToReflectGizmoChanged(AssemblyInstance assembly, ref List<View> allViews, AssemblyViewConfig assemblyConfig)
		{
			try
			{
				var rotater = new ViewSectionRotater();
				List<View> toReCreate = new List<View>();

				if (assembly != null && allViews != null && allViews.Count > 0)
				{
					var assemblyTransform = assembly.GetTransform();
					var views = new AssemblyInstanceViews(allViews);
					foreach (ViewSection s in views.ElevationFront)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var rotation))
						{
							// The rotation only comes back from IsViewUpdateEnabled when the view
							// has configuration parameters. Otherwise it stays None and the plain
							// gizmo transform is compared.
							var t = TransformUtils.FromGizmoToFrontView(assemblyTransform);
							if (rotation.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, rotation));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ElevationBack)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							var t = TransformUtils.FromGizmoToBackView(assemblyTransform);
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ElevationTop)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							var t = TransformUtils.FromGizmoToTopView(assemblyTransform);

							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ElevationBottom)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							var t = TransformUtils.FromGizmoToBottomView(assemblyTransform);
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ViewSectionLeft)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							var t = TransformUtils.FromGizmoToLeftView(assemblyTransform);
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ViewSectionRight)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							var t = TransformUtils.FromGizmoToRightView(assemblyTransform);
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ElevationPlan)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							// Plan views start from the top orientation, and the ortho bottom plan
							// type uses the bottom orientation instead.
							var t = TransformUtils.FromGizmoToTopView(assemblyTransform);
							if (AssemblyViewConfigItem.GetViewType(s) == RevitAssemblyViewType.ElevationOrthoBottomPlan)
							{
								t = TransformUtils.FromGizmoToBottomView(assemblyTransform);
							}
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ViewSectionA)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							// Group A sections face the front, except the back detail type, which
							// uses the back orientation.
							var t = TransformUtils.FromGizmoToFrontView(assemblyTransform);
							if (AssemblyViewConfigItem.GetViewType(s) == RevitAssemblyViewType.SectionDetailBack)
							{
								t = TransformUtils.FromGizmoToBackView(assemblyTransform);
							}
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}
					foreach (ViewSection s in views.ViewSectionB)
					{
						if (IsViewUpdateEnabled(assemblyConfig, s, out var r))
						{
							// Group B sections face right, and the right detail type uses the
							// flipped right orientation.
							var t = TransformUtils.FromGizmoToRightView(assemblyTransform);

							if (AssemblyViewConfigItem.GetViewType(s) == RevitAssemblyViewType.ElevationSectionDetailRight)
							{
								t = TransformUtils.FromGizmoToRightFlippedView(assemblyTransform);
							}
							if (r.IsSomeKindOfRotation())
							{
								t = t.TransformTransform(rotater.GeSectionViewRotateTransform(s, r));
							}
							if (!TransformUtils.IsTwoTransformsEqual(t, s.CropBox.Transform))
							{
								toReCreate.Add(s);
								allViews.Remove(s);
							}
						}
					}

					try
					{
						// Deletion waits until every group has been compared, so no loop reads a
						// view that is already deleted.
						toReCreate.ForEach(x => DocumentUtils.DeleteElement(x));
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

		private static bool IsViewUpdateEnabled(AssemblyViewConfig assemblyConfig, View v)
		{
			return IsViewUpdateEnabled(assemblyConfig, v, out var r);
		}

		/// <summary>
		/// Returns the view's UpdateView setting and its rotation type. A null configuration, a
		/// null view, a view without parameters or an exception all count as enabled, with rotation
		/// None.
		/// </summary>
		private static bool IsViewUpdateEnabled(AssemblyViewConfig assemblyConfig, View v, out ViewSectionRotation roatationType)
		{
			roatationType = ViewSectionRotation.None;
			try
			{
				if (assemblyConfig != null && v != null)
				{
					var viewParameters = assemblyConfig.GetViewParameters(v);
					if (viewParameters != null)
					{
						roatationType = AssemblyViewRotater.PickRotationType(viewParameters, assemblyConfig);
						return viewParameters.UpdateView;
					}
				}
			}
			catch
			{

			}

			return true;
		}

		/// <summary>
		/// Deletes views that carry persisted assembly-view info but match no item in the current
		/// configuration. Views without persisted info are kept. The loop runs backwards so
		/// RemoveAt stays valid.
		/// </summary>
		public static void DeleteViewsWithAgaInfoWhichHasNoConfigInXml(ref List<View> allViews, AssemblyViewConfig assemblyConfig)
		{
			try
			{
				if (allViews != null && assemblyConfig != null)
				{
					for (int i = allViews.Count - 1; i >= 0; i--)
					{
						var view = allViews[i];
						if (view != null && AssemblyViewInfo.GetPersisted(view) != null && assemblyConfig.GetViewParameters(view) == null)
						{
							DocumentUtils.DeleteElement(view);
							allViews.RemoveAt(i);
						}
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Deletes every assembly view except copied 3D views. It then regenerates the document and
		/// collects the views again, so allViews reflects what remains.
		/// </summary>
		public static void ConfigurationChanged(AssemblyInstance assembly, ref List<View> allViews)
		{
			try
			{
				allViews.FindAll(x => AssemblyViewConfigItem.GetViewType(x) != RevitAssemblyViewType.CopiedView3D).
					Cast<Element>().ToList().DeleteElements(assembly.Document);

				DocumentRefreshUtils.RegenerateDocument(assembly.Document);
				allViews = CollectorUtils.GetAllAssemblyViews(assembly);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Finds configuration items that create a view or free view and point to a dimensioning
		/// GUID other than "-1". If any of those GUIDs is missing from dimesniningConfigs, the user
		/// is prompted to edit the configuration. Returns true when nothing is missing or an
		/// exception occurs, and false only when the user cancels.
		/// </summary>
		public static bool CheckConfig(ref DefaultWorkShopmanager conf, AssemblyInstance assembly, List<SmartAssembliesSettingsVM> dimesniningConfigs, ref bool somethingChanged)
		{
			try
			{
				var assemblyViewsWithDimensioningTemplate = conf.AssemblyViewsConfig.AssemblyViewConfigItems.FindAll(x => x.IsCreateViewOrCreateFreeView() &&
				x.DimensioningTemplate != null && x.DimensioningTemplate.DimensioningGUID != null && x.DimensioningTemplate.DimensioningGUID.GUID != "-1");

				var assemblyViewThatDimesioningTemplateWasDeleted = new List<AssemblyViewConfigItem>();
				foreach (var view in assemblyViewsWithDimensioningTemplate)
				{
					if (dimesniningConfigs.Find(x => x.GUID == view.DimensioningTemplate.DimensioningGUID.GUID) == null)
					{
						assemblyViewThatDimesioningTemplateWasDeleted.Add(view);
					}
				}

				if (assemblyViewThatDimesioningTemplateWasDeleted.Count > 0)
				{
					somethingChanged = true;
					return EditDimensioningConfigAndCheckAgain(ref conf, assembly, dimesniningConfigs, assemblyViewThatDimesioningTemplateWasDeleted, ref somethingChanged);
				}
			}
			catch
			{
			}

			return true;
		}

		/// <summary>
		/// The prompt and the workshop configuration window of CheckConfig: asks whether to edit the
		/// dimensioning configuration, opens the window on this configuration and, once it is
		/// accepted, checks the default configuration again.
		/// </summary>
		private static bool EditDimensioningConfigAndCheckAgain(ref DefaultWorkShopmanager conf, AssemblyInstance assembly, List<SmartAssembliesSettingsVM> dimesniningConfigs, List<AssemblyViewConfigItem> assemblyViewThatDimesioningTemplateWasDeleted, ref bool somethingChanged)
		{
			// Choosing Cancel at the prompt returns false, which stops the update.
			if (PromptToSelectAnswerToCancelOrGoToEditDimenisoningConfig(assembly.Name, conf.ConfigurationName, assemblyViewThatDimesioningTemplateWasDeleted, ImageSources.UpdateAssembly16x16) == true)
			{

				// The configuration name is saved as the default so the workshop form opens on it.
				var def = DefaultConfigurationNameProvider.GetDefaultConfigInfo(GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath());
				def.ConfigurationName = conf.ConfigurationName;
				def.Persist();

				var f = Core.Core.InitWorkshopDrawingForm("", true);
				Progress.Hide(false);
				var result = f.ShowDialog();
				Progress.Show(false);
				// After the form is accepted, the default configuration is reloaded and checked
				// again. This repeats until no rule is missing or the user cancels. Closing the
				// form without accepting returns true with conf unchanged.
				if (result.HasValue && result.Value == true)
				{
					conf = (DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(assembly.Document);
					return CheckConfig(ref conf, assembly, dimesniningConfigs, ref somethingChanged);

				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Asks whether to pick a new configuration or cancel. A blank answer counts as Cancel. Any
		/// other answer besides Cancel returns true. The progress window is shown again only when
		/// reshowProgress is set.
		/// </summary>
		public static bool PromptToSelectAnswerToCancelOrPickNewConfig(string assemblyName, string configurationName, BitmapImage formIcon, bool reshowProgress = true)
		{
			var answerOptions = new List<MessageBoxExButton>()
			{
				new MessageBoxExButton("PickNew", "_Pick new configuration for assembly"),
				new MessageBoxExButton("Cancel", "_Cancel")
			};

			Progress.Hide(false);
			string msg;
			msg = string.Format(Localization.GetString("messageCantFindConfiguration"), configurationName);
			msg = msg + "\n\n";
			msg = msg + "Pick new configuration for assembly, or cancel update.";
			var resultString = MessageBoxEx.Show(new RevitOwnerWindowHandler(), msg, Localization.GetString("cUpdateAssemblies"), answerOptions, MessageBoxExIcons.Question, formIcon);
			if (string.IsNullOrWhiteSpace(resultString))
			{
				resultString = "Cancel";
			}

			if (reshowProgress)
			{
				Progress.Show(false);
			}
			switch (resultString)
			{
				case "PickNew":
					return true;
				case "Cancel":
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Lists the name of each view that lost its dimensioning rules, one per line, and asks
		/// whether to edit the workshop configuration. A blank answer counts as Cancel. The
		/// progress window is always shown again afterwards.
		/// </summary>
		public static bool PromptToSelectAnswerToCancelOrGoToEditDimenisoningConfig(string assemblyName, string configurationName, List<AssemblyViewConfigItem> configsWithDeletedDiemnsioningConfig, BitmapImage formIcon)
		{
			var answerOptions = new List<MessageBoxExButton>()
			{
				new MessageBoxExButton("PickNew", "_Edit workshop configuration"),
				new MessageBoxExButton("Cancel", "_Cancel")
			};
			string messageBlock = "";
			configsWithDeletedDiemnsioningConfig.ForEach(x =>
			{
				messageBlock = messageBlock + ("\n" + x.ViewName);
			});

			Progress.Hide(false);
			string msg = "";
			msg += "Some assembly views has assigned dimesnioning rules, which no longer exists.";
			msg += "\nCan't find dimensioning rules for views:";
			msg = msg + "\n" + messageBlock;
			var resultString = MessageBoxEx.Show(new RevitOwnerWindowHandler(), msg, Localization.GetString("cUpdateAssemblies"), answerOptions, MessageBoxExIcons.Question, formIcon);

			if (string.IsNullOrWhiteSpace(resultString))
			{
				resultString = "Cancel";
			}
			Progress.Show(false);
			switch (resultString)
			{
				case "PickNew":
					return true;
				case "Cancel":
					return false;
				default:
					return true;
			}
		}

		public static bool UPDATE_by_SavedConfig = true;
	}
}
