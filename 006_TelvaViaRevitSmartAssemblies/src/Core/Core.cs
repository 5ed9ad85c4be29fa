/*
 * Runs the smart-assembly commands inside Revit. A Core instance is built with the application, a
 * fallback command and a transaction name, and Start then passes control through the licensing
 * launcher to StartProtected. StartProtected sets up culture, licence checks and library paths,
 * usually opens one transaction group with a transaction, dispatches on the `action` string to a
 * handler, and then commits or rolls back from the final Result. The static helpers create,
 * update, recalculate or reconfigure assemblies in batches: they group instances into a main
 * assembly plus copies, show a cancellable progress bar, and collect errors in AssemblyErrorLoger,
 * which ShowCreateReport displays and then resets. All static members read the static uiApp and
 * TransactionGroupName, which every constructor call overwrites.
 */
using TelvaVia.Common.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Repository.Common;
using TelvaVia.Repository.Configuration;
using TelvaVia.Revit.Extentions.Common.Controls.Modify2MenuCommands;
using TelvaVia.Revit.Extentions.Common.REX;
using TelvaVia.Revit.Extentions.GravityPoint;
using TelvaVia.Revit.Extentions.Licencing;
using TelvaVia.Revit.Extentions.Nlm;
using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.DynamicUpdate;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using TelvaVia.Revit.FramingExtensions4D.Classes.StartUp;
using TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.FramingExtensions4D.Forms;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.CompositionRoot;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ViewModel;
using TelvaVia.Revit.FramingExtensions4D.Forms.VM;
using TelvaVia.Revit.SmartAssemblies.Applications;
using TelvaVia.Revit.SmartAssemblies.Classes;
using TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass;
using TelvaVia.Revit.SmartAssemblies.Classes.Selection;
using TelvaVia.Revit.SmartAssemblies.Commands;
using TelvaVia.Revit.SmartAssemblies.ShowAssembliesManager;
using TelvaVia.Revit.SmartAssemblies.TMP;
using TelvaVia.Revit.SmartAssemblies.TMP.Rebars;
using TelvaVia.Revit.SmartAssemblies.TMP.Rebars.Options;
using TelvaVia.Revit.SmartTags;
using TelvaVia.Revit.WPFStyles.Base;
using TelvaVia.Revit.WPFStyles.Converters.tmp;
using TelvaVia.Utilities;
using TelvaVia.Utilities.AppDomainUtils;
using TelvaVia.Utilities.Comparers;
using Tallenex.Gui.Forms;
using Tallenex.Mui;
using Localization = Tallenex.Mui.Localization;
using Ac.ProgressBar;
using Ac.WpfControls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Brite.Controls;
using HelixToolkit.Wpf;
using Slps.Engine.Execution.Internal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
	/// <summary>
	/// Per-command state lives in instance fields, while uiApp and TransactionGroupName are static,
	/// so the static helpers always work against the UIApplication given to the most recently
	/// constructed Core.
	/// </summary>
	internal class Core
	{
		/// <summary>
		/// Fallback handler, used only when `action` matches none of the known command strings; if
		/// it is null, nothing runs and Result stays Failed.
		/// </summary>
		private ICommandStart _command;

		/// <summary>
		/// The constructor sets this to "default", but StartProtected dispatches on the lowercase
		/// `action` field and never reads this one.
		/// </summary>
		public string Action;

		/// <summary>
		/// This name is given both to the transaction group and to the transaction opened in
		/// StartProtected, and it is also passed to ConfigAppDomain.SetActiveFunction.
		/// </summary>
		public static string TransactionGroupName;

		/// <summary>
		/// Written by the three-argument constructor and read by every static method, including the
		/// delegates handed to forms and creators.
		/// </summary>
		public static UIApplication uiApp;

		/// <summary>
		/// Command key compared with exact, case-sensitive string equality in StartProtected; no
		/// constructor sets it, so it must be assigned before Start is called.
		/// </summary>
		public string action;

		public string actionParam;

		public string message;

		public Document _document;

		public UIDocument _uiDocument;

		public ElementSet elements;

		/// <summary>
		/// Outcome of the run. StartProtected sets it to Failed first, and its final value decides
		/// whether the transaction and the group are committed or rolled back.
		/// </summary>
		public Result Result;

		/// <summary>
		/// Created only together with _transaction, so the catch block in StartProtected can use a
		/// non-null _transaction as proof that this group exists.
		/// </summary>
		private TransactionGroup _transactionGroup;

		/// <summary>
		/// Null for cTransferProjectStandarts and cOpenAssemblySheetView. Handlers commit and
		/// restart it as needed, and some pass it by ref to AssemblyCreator so its preprocessor can
		/// be attached.
		/// </summary>
		private Transaction _transaction;

		/// <summary>
		/// Stores the application and transaction name in the static fields, so constructing a
		/// second Core changes what every earlier instance and every static helper sees.
		/// </summary>
		public Core(UIApplication uiapp, ICommandStart command, string transactionName)
		{
			Core.uiApp = uiapp;
			this._command = command;
			Core.TransactionGroupName = transactionName;
			this.Action = "default";
		}

		/// <summary>
		/// Leaves the static fields untouched, so StartProtected only works if uiApp was already
		/// set by an earlier three-argument construction.
		/// </summary>
		public Core()
		{
		}

		/// <summary>
		/// The protected body does not run directly: StartWithProtection is handed as a delegate to
		/// LicencingManager.LaunchProtectedTool, which decides whether and when to invoke it.
		/// </summary>
		public void Start()
		{
			LicencingManager.LaunchProtectedTool(new System.Action(this.StartWithProtection));
		}

		/// <summary>
		/// NoInlining keeps this method as its own frame, so it is never folded into its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartWithProtection()
		{
			object[] parameters = new object[0];
			// Hands this instance and an empty argument array to ExecutionServices.ExecuteMethod;
			// the two identifier strings choose what is executed there and are passed exactly as
			// written.
			ExecutionServices.ExecuteMethod(this, "62CAD06C05464582BA44FB99F0F986F7", "080F8BFA324533E33062D60F1AD5F767", parameters, null, null);
		}

		public void StartProtected()
		{
			try
			{
				// The flag and the cache clear come before every check, so even a run that stops
				// at the licence check leaves an emptied cache behind.
				GLOBAL_SETTINGS.IsSmartAssembliesTool = true;
				TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache.CacheManager.Clear();
				// Failed is the default outcome, so both early returns below report failure
				// without any handler running.
				this.Result = Result.Failed;
				// Returning here still runs the finally block, which re-enables the updater, but
				// it skips the Progress.Hide call placed after the try statement.
				if (GlobalErrorHandler.HaveGlobalErrors())
				{
					return;
				}
				// Order matters: the culture is reset first, then the UI language is chosen, then
				// the number format is forced, so the reset cannot undo the number format.
				Tallenex.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
				Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
				Tallenex.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();
				// A failed licence check ends the run before any transaction exists, leaving
				// Result as Failed.
				if (!Nl.CheckLicence(CurrentPackage.Package, CurrentPackage.InstalledPackage, CurrentComponent.Component, CurrentComponentId.Id))
				{
					return;
				}
				GLOBAL_SETTINGS.USE_SHEET_NUMBER_POSTFIX = true;
				// The update callbacks and the static document are registered before any
				// transaction opens, so the handlers below can rely on them.
				PrimarySecondaryAssemlySystemInitalization.SetUpdateAssemblyCallbacks(Core.uiApp);
				GLOBAL_SETTINGS.SetStaticDocument(Core.uiApp.ActiveUIDocument.Document);
				// Uses the language chosen a few lines above, so this call has to come after
				// Localization.Language is set.
				ConfigAppDomain.InitAppDomain(Localization.Language, Properties.Resources.ApplicationData_ProductC59, Properties.Resources.ApplicationData_SubProductC59, cEHelp.GetHelpURL(), CurrentComponent.Component.DisplayName);
				ConfigAppDomain.SetComponentName(CurrentComponent.Component.DisplayName);
				ConfigAppDomain.SetActiveFunction(Core.TransactionGroupName);
				Localization.DebugMode = false;
				this._document = Core.uiApp.ActiveUIDocument.Document;
				this._uiDocument = Core.uiApp.ActiveUIDocument;
				// If no installed component is present, null is passed as the library location;
				// the same expression is repeated for the two configuration values below.
				ConfigAppDomain.SetComponentLibaryPath(LibraryUtilities.GetInstalledLibraryLocation((CurrentComponent.InstalledComponent != null) ? CurrentComponent.InstalledComponent.LibraryLocation : null));
				// The library type is chosen from the document's unit system before the full
				// library location is computed from the same DisplayUnitSystem.
				FramingStartupUtils.InitalizeLibraryTypeByMetricImperial(this._document);
				string libraryLocation = LibraryUtilities.GetLibraryLocation(this._document.DisplayUnitSystem, LibraryUtilities.GetInstalledLibraryLocation((CurrentComponent.InstalledComponent != null) ? CurrentComponent.InstalledComponent.LibraryLocation : null), true);
				ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC59.LibraryPathFull", libraryLocation);
				// Only LibraryPath gets a backslash appended; for example, if the installed
				// location resolves to X, LibraryPath becomes "X\" while LibraryPathFull stays as
				// GetLibraryLocation returned it.
				ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC59.LibraryPath", LibraryUtilities.GetInstalledLibraryLocation((CurrentComponent.InstalledComponent != null) ? CurrentComponent.InstalledComponent.LibraryLocation : null) + "\\");
				// Both excluded actions run with no transaction, so _transaction stays null and
				// the commit or rollback block after dispatch is skipped for them.
				if (this.action != "cTransferProjectStandarts" && this.action != "cOpenAssemblySheetView")
				{
					this._transactionGroup = new TransactionGroup(this._document);
					this._transactionGroup.Start(Core.TransactionGroupName);
					this._transaction = new Transaction(this._document);
					this._transaction.Start(Core.TransactionGroupName);
				}
				// Dynamic updates of the extensions are switched off for this document before any
				// handler changes elements.
				RevitExtensionsDynamicUpdate.TurnOffRevitExtensionsDynamicUpdate(this._document);
				new BoxVisual3D();
				new IntegerUpDown();
				new BoolToVisibleOrHidden();
				Nl.ResetTimer(CurrentPackage.Package);
				// The modified-elements updater is held off for the whole command and is set back
				// to true in finally, whether the run succeeds or throws.
				SmartAssembliesModifiedUpdater.ALLOW_TO_EXECUTE = false;
				// The template project check is skipped only for the template path configuration
				// action, so that action still opens when the check returns Cancelled; for other
				// actions, Cancelled from the check skips every handler.
				if (action == "cRevitTemplateFilePathConfiguration" || SheetTemplateDecorator.CheckIfTempleteProjectIsInCurrentRevitVersion() != Result.Cancelled)
				{
					// A fresh parameter-filter provider is built from the current document on each
					// run and passed to every handler that creates or updates dimensions.
					ISmartDimensionsAvailableParameterFilters documentParametersProvider = SmartDimensionsAvailableParametersProvider.Create(this._document);
					SmartTagsConfigManager.TryInitialize(Core.uiApp, documentParametersProvider, false);

					if (this.action == "cCreateUpdateDetailViews")
					{
						bool showAssembliesWithoutDetailViews;
						// With nothing selected, GetAssembliesForDetailViewCreateUpdate takes
						// every qualifying assembly in the project and reports that through the
						// out flag passed on here.
						this.Result = new DetailViewBatchUpdater(this._document).CreateUpdateDetailViews(this.GetAssembliesForDetailViewCreateUpdate(out showAssembliesWithoutDetailViews), this._transaction, showAssembliesWithoutDetailViews);
					}
					else if (this.action == "cPurgeFreeDetailViews")
					{
						this.Result = new DetailViewMakeshiftAssemblyPurger(this._document).PurgeViewsWithNoHost();
					}
					else if (this.action == "cDeletAllDetailViews")
					{
						this.Result = new DetailViewMakeshiftAssemblyPurger(this._document).DeleteAllDetailViews();
					}
					else if (this.action == "cCreateAssembly")
					{
						// Shared parameters are written inside the first transaction, which is
						// then committed. The preprocessor is attached by ref, so the helper may
						// configure or replace the transaction object. The immediate Start and
						// Commit leave it not started, so after CreateAssembly only the group is
						// assimilated or rolled back.
						this.CreateSharedparameters();
						this._transaction.Commit();
						AssemblyCreator.SetAssemblyTransactionPreprocessor(ref this._transaction);
						this._transaction.Start();
						this._transaction.Commit();
						this.Result = this.CreateAssembly(documentParametersProvider);
					}
					else if (this.action == "cWorkShopDrawing")
					{
						this.Result = ShowWorkshopDrawingConfigW("", false);
					}
					else if (this.action == "cUpdateAssembly")
					{
						// Same preparation as creation, but the transaction is left started for
						// UpdateAssembly. That method commits it itself only when it opens the
						// modal modify form.
						this.CreateSharedparameters();
						this._transaction.Commit();
						AssemblyCreator.SetAssemblyTransactionPreprocessor(ref this._transaction);
						this._transaction.Start();
						this.Result = this.UpdateAssembly(true, this._transaction, documentParametersProvider, false);
					}
					else if (this.action == "cChangeWDCTo")
					{
						// The transaction is committed first because ChangeTo calls UpdateTo with
						// a transaction of its own, which starts a new group and transaction while
						// this one is closed.
						this._transaction.Commit();
						this.Result = this.ChangeTo(documentParametersProvider);
					}
					else if (this.action == "cWorkshopConfig")
					{
						this.Result = ShowWorkshopConfig();
					}
					else if (this.action == "cOpenAssInstanceConfig")
					{
						// Commit and restart without a preprocessor, so the inspection starts from
						// a clean transaction that already holds the new shared parameters.
						this.CreateSharedparameters();
						this._transaction.Commit();
						this._transaction.Start();
						this.Result = this.InspectAssemblyConfig(this._transaction, documentParametersProvider);
					}
					else if (this.action == "cPathConfiguration")
					{
						this.Result = this.PathConfiguration();
					}
					else if (this.action == "cRevitTemplateFilePathConfiguration")
					{
						// Committed before the dialog opens, because the dialog's Import command
						// can call TransferProjectStandarts while the dialog is showing.
						this._transaction.Commit();
						this.Result = this.TempalteFilesPathConfiguration();
					}
					else if (this.action == "cTransferProjectStandarts")
					{
						// This branch only runs with _transaction null, because the transaction
						// was skipped for this action earlier.
						this.Result = TemplateProjectLocationService.TransferProjectStandarts(Core.uiApp, false);
					}
					else if (this.action == "cLoadAnnotationSymbols")
					{
						// After this commit the transaction is not restarted, so the final block
						// only settles the group.
						this._transaction.Commit();
						this.Result = TemplateProjectLocationService.LoadAnnotationSymbols(this._document, Localization.GetString("cLoadAnnotationSymbols"), false);
					}
					else if (this.action == "cDissasemble")
					{
						// Disassembly works inside the still-started _transaction, which the final
						// block commits or rolls back from the returned Result.
						this.Result = this.Disassemble();
					}
					else if (this.action == "cUpdateRecalculate")
					{
						// UpdateRecalculate commits and restarts the transaction again itself,
						// this time with the disassemble preprocessor attached.
						this.CreateSharedparameters();
						this._transaction.Commit();
						this._transaction.Start();
						this.Result = this.UpdateRecalculate(documentParametersProvider);
					}
					else if (this.action == "cShowAssemblies")
					{
						this.Result = ShowAssemblies();
					}
					else if (this.action == "cShowToolConfig")
					{
						this.Result = ShowToolConfig();
					}
					else if (this.action == "cAutoCreateAssembly")
					{
						// The transaction is committed and not restarted; each assembly is then
						// created inside the group by CreateAssembliesFormList.
						this.CreateSharedparameters();
						this._transaction.Commit();
						this.Result = this.AutoCreateAssembly(documentParametersProvider);
					}
					else if (this.action == "cModifyByInstance")
					{
						// Committing and restarting gives the instance-config editor a transaction
						// with no pending changes.
						this._transaction.Commit();
						this._transaction.Start();
						this.Result = this.ModifyInstanceConfig(this._transaction, documentParametersProvider);
					}
					else if (this.action == "cUpdateByDefaultConfiguration")
					{
						this._transaction.Commit();
						this._transaction.Start();
						this.Result = this.UpdateByDefaultConfiguration(this._transaction, documentParametersProvider);
					}
					else if (this.action == "cSaveConfigurationFromAssembly")
					{
						this._transaction.Commit();
						this._transaction.Start();
						this.Result = this.SaveConfigurationFromAssembly(this._transaction);
					}
					else if (this.action == "cOpenDimensioningPlane")
					{
						// The factory is installed before OpenAsyncView starts, so the view builds
						// its items provider through InitSmartDimensions. Exceptions are
						// swallowed, and Result keeps whatever value it had when the throw
						// happened.
						try
						{
							ItemsProviderFactory.ExternalItemsProviderFactory = new Func<UIApplication, ItemsProvider>(Core.InitSmartDimensions);
							this.Result = new OpenAsyncView(false, null, null).Start(Core.uiApp);
						}
						catch
						{
						}
					}
					else if (this.action == "cOpenAssemblySheetView")
					{
						// Runs with no transaction, like cTransferProjectStandarts.
						this.Result = OpenAssemblySheetView.PromptToOpenAssemblySheetView(this._uiDocument);
					}
					else if(this.action == "cGenerateSelectedRebarImage")
					{
						this.Result = new RebarImageService(this._document, true).GenerateSelectedRebarImages();
					}
					else if (this.action == "cGenerateHostRebarImages")
					{
						this.Result = new RebarImageService(this._document, true).GenerateRebarImagesForHost();
					}
					else if (this.action == "cGenerateProjectRebarImages")
					{
						this.Result = new RebarImageService(this._document, true).GenerateRebarImagesForProject();
					}
					else if (this.action == "cRebarImagesOptions")
					{
						// The options window reports success no matter how it is closed.
						ImageGeneratorOptionsSevice.ShowConfigurationWindow();
						this.Result = Result.Succeeded;
					}
					else if (this._command != null)
					{
						// Any action string not listed above reaches the injected command.
						this.Result = this._command.Start(Core.uiApp);
					}
				}
				// Settling step: a still-started transaction is committed on success and rolled
				// back otherwise. Then the group is either assimilated into one undo entry or
				// rolled back, which discards everything committed inside it. For example, a
				// failed cUpdateRecalculate undoes every per-group commit that
				// RecalculateAssemblies made.
				if (this._transaction != null)
				{
					if (this._transaction.GetStatus() == TransactionStatus.Started)
					{
						if (this.Result == Result.Succeeded)
						{
							this._transaction.Commit();
						}
						else
						{
							this._transaction.RollBack();
						}
					}
					if (this.Result == Result.Succeeded)
					{
						this._transactionGroup.Assimilate();
					}
					else
					{
						this._transactionGroup.RollBack();
					}
				}
			}
			catch (Exception ex)
			{
				// Progress is hidden before the error dialog so the dialog is not hidden behind
				// it. The group is rolled back only when the transaction exists, because both are
				// created together.
				Progress.Hide();
				if (this._transaction != null)
				{
					try
					{
						this._transactionGroup.RollBack();
					}
					catch (Exception)
					{
					}
				}
				ExceptionHandler.Show(ex);
			}
			finally
			{
				// Runs on every exit path, including the early returns after the global-error and
				// licence checks.
				SmartAssembliesModifiedUpdater.ALLOW_TO_EXECUTE = true;
			}
			// Reached only when the try block finishes or the catch runs, not after an early
			// return.
			Progress.Hide();
		}

		/// <summary>
		/// Opens the floating menu and reports success at once, without waiting for the menu to
		/// close.
		/// </summary>
		private Result ShowAssemblies()
		{
			ShowManager showManager = new ShowManager();
			showManager.ShowFloatingMenu(Core.uiApp, Localization.GetString("cShowAssemblies"));
			return Result.Succeeded;
		}

		/// <summary>
		/// Modal settings window; its dialog result is ignored and the command always succeeds.
		/// </summary>
		private Result ShowToolConfig()
		{
			Window window = new SmartAssembliesSettings();
			window.Title = Localization.GetString("cShowToolConfig");
			window.Icon = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/ToolConfig_16x16.png", UriKind.RelativeOrAbsolute));
			window.ShowDialog();
			return Result.Succeeded;
		}

		/// <summary>
		/// Replaces the started transaction's preprocessor with the disassemble one. An empty
		/// selection opens the modify form, while a non-empty list is recalculated in place. Any
		/// exception is swallowed and the method still returns Succeeded.
		/// </summary>
		private Result UpdateRecalculate(ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				this._transaction.Commit();
				AssemblyCreator.SetAssemblyDisassembleTransactionPreprocessor(ref this._transaction);
				this._transaction.Start();
				UIDocument uidocument = Core.uiApp.ActiveUIDocument;
				List<AssemblyInstance> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(uidocument, Localization.GetString("messageSlectAssemblyToUpdate"), false, true);
				SelectionUtils.ClearSelection(uidocument);
				// A null result goes to the else branch, where RecalculateAssemblies ignores a
				// null list.
				if (selectedOrPrompt != null && selectedOrPrompt.Count == 0)
				{
					// A modal modify form needs the transaction closed first; a modeless form
					// receives the still-started transaction.
					if (!AssemblyModifyForm.MODIFY_ASEMBLIES_IS_MODELESS)
					{
						this._transaction.Commit();
					}
					AssemblyModifyForm.ShowModifyAssemblies(true, this._document.Settings.Categories[BuiltInCategory.OST_Assemblies], "", Localization.GetString("cUpdateAssemblies"), Core.uiApp, this._transaction, documentParametersProvider);
				}
				else
				{
					// With useTransaction false, recalculation reuses this._transaction instead of
					// opening its own.
					Core.RecalculateAssemblies(selectedOrPrompt, documentParametersProvider, null, false, this._transaction);
				}
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Works one main-assembly group at a time. For each group it builds the manager,
		/// recalculates the main assembly, calls TransactionUtilities.CommitAndStartAgain, and then
		/// MainAssemblyChanged. Cancel is checked before and after. Any exception is swallowed and
		/// the progress bar is hidden in finally.
		/// </summary>
		public static void RecalculateAssemblies(List<AssemblyInstance> assemblies, ISmartDimensionsAvailableParameterFilters documentParametersProvider, Action<object, EventArgs> onCanceled = null, bool useTransaction = false, Transaction transaction = null)
		{
			try
			{
				if (assemblies != null && assemblies.Count > 0)
				{
					Progress.Show(Localization.GetString("buttonRecalculateAssemblies"), true);
					Progress.ShowCancelButton();
					if (useTransaction)
					{
						// With useTransaction the passed transaction is replaced by a new one on
						// the first assembly's document, so all assemblies are expected to share
						// that document.
						transaction = new Transaction(assemblies[0].Document, Localization.GetString("buttonRecalculateAssemblies"));
						AssemblyCreator.SetAssemblyDisassembleTransactionPreprocessor(ref transaction);
						transaction.Start();
					}
					Core.InitLoging();
					int counter = 1;
					// counter counts main assemblies, while the status total is assemblies.Count (all
					// instances). With copies the counter can therefore stop below the total, e.g.
					// "2 of 5" when two groups hold five instances.
					foreach (MainAssemblyAndCopies mainAssemblyAndCopies in MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(assemblies))
					{
						SmartAssembliesAssemblyManager smartAssembliesAssemblyManager = new SmartAssembliesAssemblyManager(mainAssemblyAndCopies, transaction, documentParametersProvider, false);
						// A resolved conflict ends the whole run rather than skipping the group,
						// so later groups are not recalculated and no report is shown.
						if (Core.IfCanceled(onCanceled, transaction))
						{
							return;
						}
						if (smartAssembliesAssemblyManager.HadConflictsAndWasResolved)
						{
							return;
						}
						if (Core.RecalculateAssemblie(mainAssemblyAndCopies.MainAssemblie, transaction, onCanceled, counter, assemblies.Count))
						{
							return;
						}
						// Commits and restarts after each group, before MainAssemblyChanged runs
						// for that group.
						TransactionUtilities.CommitAndStartAgain(transaction);
						smartAssembliesAssemblyManager.MainAssemblyChanged();
						if (Core.IfCanceled(onCanceled, transaction))
						{
							return;
						}
						counter++;
					}
					// Only a transaction created here is committed here; a failure to commit is
					// ignored.
					if (useTransaction)
					{
						try
						{
							transaction.Commit();
						}
						catch
						{
						}
					}
					if (Progress.IsShown)
					{
						Progress.Hide(true);
					}
					// The error report appears only when the loop reaches its end without an early
					// return.
					Core.ShowCreateReport();
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
		}

		/// <summary>
		/// Opens a progress bar only if none is visible and hides only one it opened itself. It
		/// returns true when the user pressed cancel. The inner call's return value is not used,
		/// because with no callback IfCanceled always returns false.
		/// </summary>
		public static bool RecalculateAssemblie(AssemblyInstance assemblie, Transaction tr)
		{
			bool isShown = Progress.IsShown;
			if (!isShown)
			{
				Progress.Show(Localization.GetString("buttonRecalculateAssemblies"), true);
				Progress.ShowCancelButton();
			}
			Core.RecalculateAssemblie(assemblie, tr, null, 1, 1);
			bool result = Progress.IsShown && Progress.WasTerminatedByUser;
			if (!isShown)
			{
				Progress.Hide(true);
			}
			return result;
		}

		/// <summary>
		/// Recalculation order: update members, regenerate, log the main element, compute mass and
		/// gravity point with rebar handling around it, write coordinates, log errors, then set
		/// area and gabarit. The document is regenerated first so the mass calculation sees the
		/// updated membership.
		/// </summary>
		private static bool RecalculateAssemblie(AssemblyInstance assemblie, Transaction transaction, Action<object, EventArgs> onCanceled, int counter, int totalCount)
		{
			// The localized format gets the counter, the total and the assembly name as
			// placeholders 0, 1 and 2; for example, counter 2 and total 5 produce the "2 of 5"
			// wording for that assembly.
			Progress.SetStatus(string.Format(Localization.GetString("messageRecalculatingAssembliesCount"), counter, totalCount, assemblie.Name));
			AssmeblyUpdater.UpdateMembers(assemblie, SmartAssembliesAssemblyManager.GetIncludeOpeningsToAssembly(assemblie));
			DocumentRefreshUtils.RegenerateDocument(assemblie.Document);
			List<Element> members;
			Element mainElementOfAssembly = AssemblyUtils.GetMainElementOfAssembly(assemblie, out members);
			AssemblyErrorLoger.InitCurrent(assemblie, mainElementOfAssembly);
			List<View> views = new List<View>();
			UIApplication uiapp = Core.uiApp;
			// The rebar mass helper has to be prepared before CalculateAssemblyMass and finished
			// after it. Its solid function is passed into that calculation as the last argument.
			NoSolidRebarMass noSolidRebarMass = new NoSolidRebarMass(assemblie, true);
			noSolidRebarMass.PreGravityMassCalculation(members);
			Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>> gravityPointErrors = null;
			// The views list stays empty and members is passed by ref, so the calculation can
			// change the member list. Only elements accepted by
			// IsElementAllowedForGravityPointCalculation are counted.
			GravityPointManager.CalculateAssemblyMass(assemblie, mainElementOfAssembly, ref members, uiapp, ref gravityPointErrors, views, false, LibraryUtilities.GetLibraryLocation(uiapp.ActiveUIDocument.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), true), "Element Mass", "Assembly Mass", false, false, true, null, new Predicate<Element>(SmartAssemblyUtils.IsElementAllowedForGravityPointCalculation), noSolidRebarMass.GetRebarSolidFunc());
			noSolidRebarMass.PostGravityMassCalculation();
			new GravityPointCoordinates(assemblie, mainElementOfAssembly).SetCoordinateParameters();
			// Gravity point errors are logged only when the calculation filled the tuple with at
			// least one item. The general create-assembly error entry is logged in every case.
			if (gravityPointErrors != null && gravityPointErrors.Item2.Count > 0)
			{
				AssemblyErrorLoger.Log(ReportItemType.GravityPointError, gravityPointErrors);
			}
			AssemblyErrorLoger.Log(ReportItemType.CreateAssemblyError);
			AssemblyAreaAndGabaritManager.SetAreaAndGabarit(assemblie);
			return Core.IfCanceled(onCanceled, transaction);
		}

		/// <summary>
		/// Rolls back whenever a visible progress bar was cancelled, and ignores any error from
		/// that rollback. It returns true only when a callback is also supplied, and it hides the
		/// progress bar only in that case.
		/// </summary>
		private static bool IfCanceled(Action<object, EventArgs> onCanceled, Transaction transaction)
		{
			if (Progress.IsShown && Progress.WasTerminatedByUser)
			{
				try
				{
					transaction.RollBack();
				}
				catch
				{
				}
				if (onCanceled != null)
				{
					onCanceled(null, null);
					if (Progress.IsShown)
					{
						Progress.Hide(true);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Exactly one selected assembly goes on to the static ChangeTo. More than one shows a
		/// message, and none or a null result does nothing. Every path returns Succeeded unless the
		/// static ChangeTo returns something else.
		/// </summary>
		private Result ChangeTo(ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			Result result = Result.Succeeded;
			try
			{
				List<AssemblyInstance> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, Localization.GetString("messageSelectAssemblyToChangeSDC"), true, true);
				SelectionUtils.ClearSelection(this._uiDocument);
				if (selectedOrPrompt != null && selectedOrPrompt.Count == 1)
				{
					result = Core.ChangeTo(selectedOrPrompt, documentParametersProvider, true);
				}
				else if (selectedOrPrompt != null && selectedOrPrompt.Count > 1)
				{
					MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleAssembly"), MessageBoxIcon.Exclamation, true, false);
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Each listed assembly gets the configuration dialog, and on confirmation UpdateTo
		/// receives the whole list. The callers in this file pass single-item lists, so one dialog
		/// and one update happen. The report is shown once after the loop.
		/// </summary>
		public static Result ChangeTo(List<AssemblyInstance> assemblies, ISmartDimensionsAvailableParameterFilters documentParametersProvider, bool useTransaction = true)
		{
			Result result = Result.Succeeded;
			try
			{
				Core.InitLoging();
				foreach (AssemblyInstance assemblyInstance in assemblies)
				{
					AssemblyInfo info = AssemblyInfo.Get(assemblyInstance);
					// Selection counts are fixed at 1 and hidden, because the dialog only picks a
					// configuration.
					StartDimensioningVM startInfo = new StartDimensioningVM(true, assemblies[0].Document, null);
					startInfo.SelectedInfo.TotalCount = 1;
					startInfo.SelectedInfo.ValidCount = 1;
					startInfo.SelectedInfo.ShowSelectedCounts = false;
					// The assembly's stored configuration is preselected if the repository still
					// has it; otherwise the repository default is preselected.
					if (startInfo.Repo.Configurations.Any((DeserializedObjectFromFile<DefaultWorkShopmanager> x) => x.Item.ConfigurationName == info.ConfigurationName))
					{
						startInfo.SelectedConfigurationName = info.ConfigurationName;
					}
					else
					{
						startInfo.SelectedConfigurationName = startInfo.Repo.DefaultConfigInfo.ConfigurationName;
					}
					// When the stored configuration is gone, the user must agree to pick another
					// one; declining returns Cancelled before any window opens.
					if (!startInfo.Repo.Configurations.Any((DeserializedObjectFromFile<DefaultWorkShopmanager> x) => x.Item.ConfigurationName == info.ConfigurationName) && !AssmeblyUpdater.PromptToSelectAnswerToCancelOrPickNewConfig(assemblyInstance.Name, info.ConfigurationName, Resources.ImageSources.ChangeConfiguration16x16, false))
					{
						return Result.Cancelled;
					}
					// Lets the dialog open the workshop configuration editor through
					// ShowWorkshopConfigs.
					startInfo.ShowConfigs = new Func<string, bool, SMResult>(Core.ShowWorkshopConfigs);
					StartCreateWindow startCreateWindow = new StartCreateWindow(startInfo);
					startCreateWindow.buttonEditType.IsEnabled = false;
					startCreateWindow.Icon = Resources.ImageSources.ChangeConfiguration16x16;
					startCreateWindow.DataContext = startInfo;
					startCreateWindow.Title = Localization.GetString("cChangeWDCTo");
					startCreateWindow.buttonCreate.Content = Localization.GetString("buttonChangeWDC");
					RevitOwnerWindowHandler.SetOwner(startCreateWindow);
					startCreateWindow.ShowDialog();
					bool? dialogResult = startCreateWindow.DialogResult;
					if (dialogResult != null && dialogResult.Value)
					{
						// The confirmed name is looked up with First, so it must match an entry in
						// Repo.Configurations.
						DefaultWorkShopmanager item = startInfo.Repo.Configurations.First((DeserializedObjectFromFile<DefaultWorkShopmanager> x) => x.Item.ConfigurationName == startInfo.SelectedConfigurationName).Item;
						// The cancel callback does nothing and logging is off, so this method's
						// own report at the end covers the run; updateByDc is true.
						result = Core.UpdateTo(assemblies, item, documentParametersProvider, delegate(object x, EventArgs y)
						{
						}, useTransaction, false, true);
						if (result == Result.Cancelled)
						{
							return result;
						}
					}
					else
					{
						// Closing the dialog without confirming counts as a cancel for the whole
						// batch.
						return Result.Cancelled;
					}
				}
				Core.ShowCreateReport();
			}
			catch
			{
			}
			return result;
		}

		public void CreateSharedparameters()
		{
			// Instance parameters are bound to the shared-parameter categories, and type
			// parameters to the categories valid for assemblies.
			this.CreateSharedParametersFromFile("AssembliesSharedParameters.txt", GLOBAL_DIMENSION_SETTINGS.GetCategoriesForSharedParameters(this._document), false);
			this.CreateSharedParametersFromFile("AssembliesTypeSharedParameters.txt", GLOBAL_DIMENSION_SETTINGS.GetValidCategoriesForAssembly(this._document), true);
		}

		/// <summary>
		/// The library file is copied into the tool folder only if no copy exists there yet, so an
		/// existing copy is kept. The application's SharedParametersFilename is read before the
		/// creation call and written back after it. Exceptions are swallowed, and in that case the
		/// value is not restored.
		/// </summary>
		public void CreateSharedParametersFromFile(string fileName, List<Category> categories, bool isTypeParameters)
		{
			try
			{
				string sourceFileName = Path.Combine(ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), fileName);
				string toolFileName = Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), fileName);
				if (!File.Exists(toolFileName))
				{
					File.Copy(sourceFileName, toolFileName, true);
				}
				string sharedParametersFilename = Core.uiApp.ActiveUIDocument.Document.Application.SharedParametersFilename;
				CalculateElevationFromHostLevelCommand.CreateSharedParameters(Core.uiApp.ActiveUIDocument.Document, categories, sourceFileName, toolFileName, BuiltInParameterGroup.PG_DATA, isTypeParameters);
				Core.uiApp.ActiveUIDocument.Document.Application.SharedParametersFilename = sharedParametersFilename;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Modal path editor bound to the settings from ConfigurationPathConfig.GetSettings; the
		/// method always returns Succeeded, even after an exception.
		/// </summary>
		private Result PathConfiguration()
		{
			try
			{
				new ConfigurePaths(cEHelp.GetHelpURL())
				{
					Icon = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/FileLocation_16x16.png", UriKind.RelativeOrAbsolute)),
					DataContext = FramingExtensions4D.Forms.SmartAssemblies.ConfigurationPathConfig.GetSettings(true, "", null),
					Title = Localization.GetString("cPathConfiguration")
				}.ShowDialog();
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Edits the template file paths. Import saves the current settings before
		/// TransferProjectStandarts runs, so the transfer uses the new paths. Import can always
		/// execute, and each path is checked by RvtFileInCurrentRevitVersionValidator.Validate.
		/// </summary>
		private Result TempalteFilesPathConfiguration()
		{
			try
			{
				ConfigureFilePaths configureFilePaths = new ConfigureFilePaths(cEHelp.GetHelpURL())
				{
					Icon = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/FileLocation_16x16.png", UriKind.RelativeOrAbsolute))
				};
				ConfigureRevitTemplateFilesConfig settings = ConfigureRevitTemplateFilesConfig.GetSettings(true);
				settings.Import = new RelayCommandWithRS(delegate(object param)
				{
					settings.Persist();
					TemplateProjectLocationService.TransferProjectStandarts(Core.uiApp, false);
				}, delegate(object param)
				{
					return true;
				});
				settings.SetPathValidator(new Func<string, bool>(RvtFileInCurrentRevitVersionValidator.Validate));
				configureFilePaths.DataContext = settings;
				configureFilePaths.Title = Localization.GetString("cRevitTemplateFilePathConfiguration");
				configureFilePaths.ShowDialog();
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Asks how to handle an element with an empty Mark. The progress bar is hidden while the
		/// dialog shows and shown again afterwards. A blank answer, for example from closing the
		/// dialog, becomes "Skip", which CreateAssembliesFormList treats like skipping because it
		/// is not "Cancel".
		/// </summary>
		public static string PromptToSelectAnswerCreateFrame(Element el, string formCaption, bool showSkipButton)
		{
			List<MessageBoxExButton> buttons = new List<MessageBoxExButton>();
			if (showSkipButton)
			{
				// The skip option is offered only when more elements follow, as chosen by the
				// caller.
				buttons.Add(new MessageBoxExButton("SkipAndContinue", "_Skip this Element and Continue to Create Assembly for Next Element"));
			}
			buttons.Add(new MessageBoxExButton("Cancel", "_" + Localization.GetString("buttonCancel", "Cancel")));
			Progress.Hide(false);
			// The message names the element by family and type plus its integer Id, and the "how
			// to proceed" question is added only when skipping is offered.
			string message = Localization.GetString("warningMarkParameterIsEmpty", "'Mark' Parameter Is Empty.") + "\n\n" + Localization.GetString("labelElement", "Element") + " - " + ElementInfoUtils.GetFamilyAndTypeName(el, false) + " , Id - " + el.Id.IntegerValue.ToString();
			if (showSkipButton)
			{
				message = message + "\n\n" + Localization.GetString("warningHowYouWantProceed", "How do you want to proceed?") + "\n";
			}
			string answer = MessageBoxEx.Show(new RevitOwnerWindowHandler(), message, formCaption, buttons, MessageBoxExIcons.Warning, Resources.ImageSources.CreateAssembly16x16);
			if (string.IsNullOrWhiteSpace(answer))
			{
				answer = "Skip";
			}
			Progress.Show(false);
			return answer;
		}

		/// <summary>
		/// The modify form reloads its configurations only if something was saved while the editor
		/// was open.
		/// </summary>
		public static void AfterShowWorkshopConfig(MainWindow form)
		{
			try
			{
				if (form.ConfigManager.IsAnySavedChangesInSession)
				{
					AssemblyModifyForm.UpdateWorkshopConfigs();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the editor with the given name; the dialog result is discarded and the method
		/// always returns Succeeded.
		/// </summary>
		private Result ShowWorkshopDrawingConfigW(string activeConfigurationName, bool isEditWorkshopConfiguration)
		{
			try
			{
				Core.ShowWorkshopConfigs(activeConfigurationName, isEditWorkshopConfiguration);
			}
			catch (Exception)
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Smart dimensions are initialized from CoreStatic.UiAppStatic rather than uiApp. After
		/// the modal dialog closes, Last is the current configuration name, or left unset if
		/// reading it throws. ShowResult carries the dialog result.
		/// </summary>
		public static SMResult ShowWorkshopConfigs(string activeConfigurationName, bool isEditWorkshopConfiguration)
		{
			SMResult result = new SMResult();
			Core.InitSmartDimensions(CoreStatic.UiAppStatic);
			MainWindow mainWindow = Core.InitWorkshopDrawingForm(activeConfigurationName, isEditWorkshopConfiguration);
			bool? dialogResult = mainWindow.ShowDialog();
			try
			{
				result.Last = mainWindow.ConfigManager.GetCurentConfig().ConfigurationName;
			}
			catch
			{
			}
			result.ShowResult = dialogResult;
			Core.AfterShowWorkshopConfig(mainWindow);
			return result;
		}

		/// <summary>
		/// Serves both as the items-provider factory for cOpenDimensioningPlane and as a direct
		/// call whose result is discarded before the workshop editor opens.
		/// </summary>
		private static ItemsProvider InitSmartDimensions(UIApplication uiApp)
		{
			return SmartDimensionsCompositeRoot.InitSmartDimensionsForSmartAssemblies(uiApp, SmartDimensionsInSmartAssembliesConfigurationRepository.GetPathWithoutMetricImperialPrefix(), SmartDimensionsInSmartAssembliesConfigurationRepository.GetSmartDimnsionsInSmartAssembliesAppSettingsPath(), false);
		}

		/// <summary>
		/// Links the dimensioning window to ShowWorkShop and the smart tags action to
		/// SmartTagsConfigManager. The overload taking an instance configuration sets the same
		/// dimensioning link but no smart tags action.
		/// </summary>
		public static MainWindow InitWorkshopDrawingForm(string currentConfigurationName, bool isEditConfiguration)
		{
			MainWindow mainWindow = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
			AssemblyViewConfigVisibility smartAssembliesSettings = AssemblyViewConfigVisibility.GetSmartAssembliesSettings();
			smartAssembliesSettings.ShowDimensionigWindow = new Func<bool, object, bool?>(Core.ShowWorkShop);
			mainWindow.Init(smartAssembliesSettings, Core.uiApp.ActiveUIDocument.Document, currentConfigurationName);
			mainWindow.ConfigManager.SetShowSTagsAction(delegate
			{
				SmartTagsConfigManager.ShowStags(Core.uiApp);
			});
			Core.InitializeForm(mainWindow, isEditConfiguration);
			return mainWindow;
		}

		public static MainWindow InitWorkshopDrawingForm(AssemblyViewInstanceConfig currentConfiguration, bool isEditConfiguration)
		{
			MainWindow mainWindow = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
			AssemblyViewConfigVisibility smartAssembliesSettings = AssemblyViewConfigVisibility.GetSmartAssembliesSettings();
			smartAssembliesSettings.ShowDimensionigWindow = new Func<bool, object, bool?>(Core.ShowWorkShop);
			mainWindow.Init(smartAssembliesSettings, Core.uiApp.ActiveUIDocument.Document, currentConfiguration);
			Core.InitializeForm(mainWindow, isEditConfiguration);
			return mainWindow;
		}

		/// <summary>
		/// Applies the shared look: fixed size 1086 by 611, hidden Cancel and config panes, and a
		/// bold Save and Close label. Edit mode disables rename, save-as, delete and the
		/// configuration combo, so the edited configuration cannot be switched. Window settings are
		/// bound to the XML file after the size is set.
		/// </summary>
		private static void InitializeForm(MainWindow form, bool isEditConfiguration)
		{
			form.HelpURl = cEHelp.GetHelpURL();
			form.Title = Localization.GetString("cWorkShopDrawing");
			form.labelConfiguration.Content = Localization.GetString("labelWDCType");
			form.RenameMenuItem.Header = Localization.GetString("buttonRename");
			form.Icon = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/WorkshopConfig_16x16.png", UriKind.RelativeOrAbsolute));
			form.btSaveA.ToolTip = Localization.GetString("buttonSaveAndWriteTime");
			form.buttonCancel.Content = Localization.GetString("buttonCancel", "Cancel");
			form.buttonCancel.Visibility = Visibility.Collapsed;
			form.Width = 1086.0;
			form.Height = 611.0;
			TextBlock textBlock = new TextBlock();
			textBlock.Inlines.Add(new Bold(new Run(Localization.GetString("globalCaptionSaveAndClose"))));
			form.buttonOk.Content = textBlock;
			if (isEditConfiguration)
			{
				form.RenameMenuItem.IsEnabled = false;
				form.SaveAsMenuItem.IsEnabled = false;
				form.DeleteMenuItem.IsEnabled = false;
				form.cbConfigsA.IsEnabled = false;
			}
			form.configGrid.Visibility = Visibility.Collapsed;
			form.configBorder.Visibility = Visibility.Collapsed;
			form.RDOC = new WPF_DOC_HACk(Core.uiApp.ActiveUIDocument.Document);
			ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(form, "WorkShopWindowSettings.xml");
		}

		/// <summary>
		/// Opens the configuration window modeless with an empty configuration name and reports
		/// success even on error.
		/// </summary>
		private Result ShowWorkshopConfig()
		{
			try
			{
				Core.ShowWorkShop(true, "");
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// If activateConfigurations is a tuple of a list and an index, the name of the item at
		/// that index is activated; otherwise its ToString is used as the name. For example, a
		/// tuple of three settings with index 1 activates the second setting's ConfigurationName,
		/// and "" activates "".
		/// </summary>
		public static bool? ShowWorkShop(bool modeless, object activateConfigurations)
		{
			new SmartAssembliesTreeWindowVM(SmartAssembliesSettingsVM.GetConfig(), null)
			{
				RDOC = new WPF_DOC_HACk(Core.uiApp.ActiveUIDocument.Document)
			};
			BitmapImage cImage = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/DimensioningConfiguration_16x16.png", UriKind.RelativeOrAbsolute));
			Tuple<List<SmartAssembliesSettingsVM>, int> configsAndIndex = activateConfigurations as Tuple<List<SmartAssembliesSettingsVM>, int>;
			return TMainWindow2SmartAssembliesShower.ShowSmartAssemblies(Localization.GetString("cWorkshopConfig"), Core.uiApp.ActiveUIDocument.Document, cEHelp.GetHelpURL(), modeless, cImage, (configsAndIndex == null) ? activateConfigurations.ToString() : configsAndIndex.Item1[configsAndIndex.Item2].ConfigurationName, configsAndIndex);
		}

		/// <summary>
		/// Shows the collected errors and then reinitializes the logger, so the next batch starts
		/// with an empty log.
		/// </summary>
		private static void ShowCreateReport()
		{
			try
			{
				AssemblyErrorLoger.ShowReport();
				Core.InitLoging();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Acts as the category filter for the category chooser. Anything that is not a generic
		/// model passes, as do null elements and elements that throw. A generic model passes only
		/// if it is a family instance whose family has BuiltInParameter -1013441 set to true.
		/// </summary>
		public bool IsElementCategoryValidForGenericModel(Element el)
		{
			try
			{
				if (el != null && el.Category != null && el.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
				{
					FamilyInstance familyInstance = el as FamilyInstance;
					if (familyInstance != null && ParameterUtilsAc.GetParameterValueAsBooleanNotNullable(familyInstance.Symbol.Family, (BuiltInParameter)(-1013441)))
					{
						return true;
					}
					return false;
				}
			}
			catch
			{
			}
			return true;
		}

		public static void InitLoging()
		{
			AssemblyErrorLoger.Init();
		}

		/// <summary>
		/// Sorts by each element's Mark using AlphanumComparatorFast; if sorting throws, the list
		/// comes back in its original order.
		/// </summary>
		private static List<Element> SortElementsByAssemblyName(List<Element> elements)
		{
			try
			{
				elements = elements.OrderBy(new Func<Element, string>(Core.GetCreateAssemblyValueForComparer), Core.GetCreateAssemblyComparer()).ToList<Element>();
			}
			catch
			{
			}
			return elements;
		}

		private static string GetCreateAssemblyValueForComparer(Element x)
		{
			return ParameterUtilsAc.GetParameterValueString(x, BuiltInParameter.ALL_MODEL_MARK);
		}

		private static AlphanumComparatorFast<string> GetCreateAssemblyComparer()
		{
			return new AlphanumComparatorFast<string>(true);
		}

		/// <summary>
		/// Sorts assemblies by Name with the default string comparer for the current culture; if
		/// sorting throws, the original order is kept.
		/// </summary>
		private static List<AssemblyInstance> SortElementsByAssemblyName(List<AssemblyInstance> elements)
		{
			try
			{
				elements = elements.OrderBy((AssemblyInstance x) => x.Name).ToList<AssemblyInstance>();
			}
			catch
			{
			}
			return elements;
		}

		/// <summary>
		/// Returns true to skip the element and continue, and false only for Cancel. A blank answer
		/// becomes "Skip", which is neither button, so it also returns true.
		/// </summary>
		public static bool PromptToSelectAnswerToContinueCreateAssemblyNameAlreadyExists(string name)
		{
			List<MessageBoxExButton> buttons = new List<MessageBoxExButton>
			{
				new MessageBoxExButton("SkipAndContinue", "_Skip this Element and Continue"),
				new MessageBoxExButton("Cancel", "_Cancel")
			};
			Progress.Hide(false);
			string answer = MessageBoxEx.Show(new RevitOwnerWindowHandler(), "Assembly name - \"" + name + "\" already exists, possibly because Elements in project have duplicate Mark values.\n\nHow do you want to procceed?\n", "Question", buttons, MessageBoxExIcons.Question, Resources.ImageSources.CreateAssembly16x16);
			if (string.IsNullOrWhiteSpace(answer))
			{
				answer = "Skip";
			}
			Progress.Show(false);
			if (!(answer == "SkipAndContinue"))
			{
				return !(answer == "Cancel");
			}
			return true;
		}

		/// <summary>
		/// With nothing selected, the modify form opens, after committing tr when that form is
		/// modal. Otherwise the list is de-duplicated and updated, and a Cancelled result is passed
		/// on. Exceptions are swallowed, so any other ending returns Succeeded.
		/// </summary>
		public Result UpdateAssembly(bool createAssemblySheet, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider, bool updateByDc = false)
		{
			try
			{
				List<AssemblyInstance> selectedAssemblies = this.GetSelectedAssemblies();
				if (selectedAssemblies.Count == 0)
				{
					if (!AssemblyModifyForm.MODIFY_ASEMBLIES_IS_MODELESS)
					{
						tr.Commit();
					}
					AssemblyModifyForm.ShowModifyAssemblies(true, this._document.Settings.Categories[BuiltInCategory.OST_Assemblies], "", Localization.GetString("cUpdateAssemblies"), Core.uiApp, this._transaction, documentParametersProvider);
				}
				else
				{
					// Distinct is needed because GetSelectedAssemblies adds directly selected
					// assemblies without checking for duplicates. A member processed first adds
					// its parent, and then selecting that parent itself adds it again.
					selectedAssemblies = selectedAssemblies.Distinct(new ElementComparer<AssemblyInstance>()).ToList<AssemblyInstance>();
					if (Core.UpdateAssebliesList(selectedAssemblies, tr, documentParametersProvider, updateByDc) == Result.Cancelled)
					{
						return Result.Cancelled;
					}
					Core.ShowCreateReport();
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// An empty selection switches to every project assembly accepted by the create-assemblies
		/// filter, and the out flag reports that switch.
		/// </summary>
		private List<AssemblyInstance> GetAssembliesForDetailViewCreateUpdate(out bool allAssembliesInProjectIsSelected)
		{
			allAssembliesInProjectIsSelected = false;
			List<AssemblyInstance> assemblies = this.GetSelectedAssemblies();
			if (!assemblies.Any<AssemblyInstance>())
			{
				ISelectionFilter selectionFilter = SmartAssembliesServiceLocator.GetCreateAssembliesSelectionFilter();
				assemblies = (from x in CollectorUtils.GetElementsOfCategory(this._document, BuiltInCategory.OST_Assemblies)
				where selectionFilter.AllowElement(x)
				select x).Cast<AssemblyInstance>().ToList<AssemblyInstance>();
				allAssembliesInProjectIsSelected = true;
			}
			return assemblies;
		}

		/// <summary>
		/// Collects assemblies from the filtered selection, either directly or through a selected
		/// member's AssemblyInstanceId. The selection is cleared afterwards even if collecting
		/// threw.
		/// </summary>
		private List<AssemblyInstance> GetSelectedAssemblies()
		{
			List<AssemblyInstance> assemblies = new List<AssemblyInstance>();
			try
			{
				ISelectionFilter selectionFilter = SmartAssembliesServiceLocator.GetUpdateAssembliesSelectionFilter();
				List<Element> elementsFromSelection = SelectionUtils.GetElementsFromSelection(this._uiDocument, selectionFilter);
				if (elementsFromSelection != null && elementsFromSelection.Count > 0)
				{
					foreach (Element element in elementsFromSelection)
					{
						if (element is AssemblyInstance)
						{
							assemblies.Add(element as AssemblyInstance);
						}
						else if (element.AssemblyInstanceId != ElementId.InvalidElementId)
						{
							AssemblyInstance assemblyInstance = CollectorUtils.GetElement(element.Document, element.AssemblyInstanceId) as AssemblyInstance;
							if (assemblyInstance != null && !assemblies.Any((AssemblyInstance x) => x.Id == assemblyInstance.Id))
							{
								assemblies.Add(assemblyInstance);
							}
						}
					}
				}
			}
			catch
			{
			}
			SelectionUtils.ClearSelection(this._uiDocument);
			return assemblies;
		}

		/// <summary>
		/// Wraps the batch update in its own group and transaction. On success it commits,
		/// assimilates and shows the report; on failure or cancel it rolls back. onCanceled is
		/// called for Cancelled, so it must not be null then. An empty list fails at assemblies[0],
		/// and that error is swallowed.
		/// </summary>
		public static void UpdateAssebliesList(List<AssemblyInstance> assemblies, Action<object, EventArgs> onCanceled, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				Result result = Result.Succeeded;
				SelectionUtils.ClearSelection(new UIDocument(assemblies[0].Document));
				string transactionName = Localization.GetString("buttonUpdateAssemblies");
				TransactionGroup transactionGroup = new TransactionGroup(assemblies[0].Document);
				transactionGroup.Start(transactionName);
				Transaction transaction = new Transaction(assemblies[0].Document);
				transaction.Start(transactionName);
				try
				{
					result = Core.UpdateAssebliesList(assemblies, transaction, documentParametersProvider, false);
					if (result == Result.Succeeded)
					{
						Core.ShowCreateReport();
					}
				}
				finally
				{
					try
					{
						if (transaction.GetStatus() == TransactionStatus.Started)
						{
							if (result == Result.Succeeded)
							{
								transaction.Commit();
							}
							else
							{
								transaction.RollBack();
							}
						}
						if (result == Result.Succeeded)
						{
							transactionGroup.Assimilate();
						}
						else
						{
							transactionGroup.RollBack();
						}
						if (result == Result.Cancelled)
						{
							onCanceled(null, null);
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
		}

		/// <summary>
		/// Sorts by name, then processes groups. A group with a resolved conflict is skipped
		/// without advancing counter, so three groups with one conflict end at status "2 of 3". A
		/// null configuration from AssmeblyUpdater.Update is treated as a cancel. Cancel is checked
		/// before and after the update and after MainAssemblyChanged.
		/// </summary>
		public static Result UpdateAssebliesList(List<AssemblyInstance> assemblies, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParameterProvider, bool updateByDc = false)
		{
			try
			{
				Core.InitLoging();
				Progress.Show(Localization.GetString("cUpdateAssemblies"), true);
				Progress.ShowCancelButton();
				int counter = 1;
				assemblies = Core.SortElementsByAssemblyName(assemblies);
				List<MainAssemblyAndCopies> assemblyGroups = MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(assemblies);
				foreach (MainAssemblyAndCopies assembliesGroup in assemblyGroups)
				{
					SmartAssembliesAssemblyManager smartAssembliesAssemblyManager = new SmartAssembliesAssemblyManager(assembliesGroup, tr, documentParameterProvider, false);
					if (Progress.IsShown && Progress.WasTerminatedByUser)
					{
						return Result.Cancelled;
					}
					if (!smartAssembliesAssemblyManager.HadConflictsAndWasResolved)
					{
						// A group without a main assembly skips logging and the status line, but
						// its MainAssemblie is still passed to AssmeblyUpdater.Update.
						if (assembliesGroup.MainAssemblie != null)
						{
							AssemblyErrorLoger.InitCurrent(assembliesGroup.MainAssemblie, AssemblyUtils.GetMainElementOfAssembly(assembliesGroup.MainAssemblie));
							Progress.SetStatus(string.Format(Localization.GetString("messageUpdatingAssembliesCount", "Updating {0} of {1} Assembly(ies). Assembly name - {2}"), counter, assemblyGroups.Count, assembliesGroup.MainAssemblie.Name));
						}
						counter++;
						DefaultWorkShopmanager updatedConfiguration = AssmeblyUpdater.Update(assembliesGroup.MainAssemblie, tr, documentParameterProvider, null, "Element Mass", "Assembly Mass", updateByDc);
						if (Progress.IsShown && Progress.WasTerminatedByUser)
						{
							return Result.Cancelled;
						}
						smartAssembliesAssemblyManager.MainAssemblyChanged();
						if (Progress.IsShown && Progress.WasTerminatedByUser)
						{
							return Result.Cancelled;
						}
						if (updatedConfiguration == null)
						{
							return Result.Cancelled;
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Handles one selected assembly. A stored instance configuration sends it to the instance
		/// editor; otherwise each group is edited with its stored workshop configuration or, if
		/// that is not found, goes through ChangeTo. More than one selection only shows a message,
		/// because the single-item block and the multi-item check cannot both run.
		/// </summary>
		private Result InspectAssemblyConfig(Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				List<AssemblyInstance> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, "Select assembly to inspect", true, true);
				SelectionUtils.ClearSelection(this._uiDocument);
				if (selectedOrPrompt != null && selectedOrPrompt.Count == 1)
				{
					AssemblyViewInstanceConfig instanceConfiguration = AssemblyInfo.GetInstanceConfiguration(selectedOrPrompt[0]);
					if (instanceConfiguration != null)
					{
						MessageBoxUtilities.ShowMessage("messageUpdateByInstanceWarning", MessageBoxIcon.Asterisk);
						return this.ModifyInstanceConfig(instanceConfiguration, tr, documentParametersProvider);
					}
					Core.InitLoging();
					foreach (MainAssemblyAndCopies assembliesGroup in MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(selectedOrPrompt))
					{
						SmartAssembliesAssemblyManager smartAssembliesAssemblyManager = new SmartAssembliesAssemblyManager(assembliesGroup, tr, documentParametersProvider, false);
						if (Progress.IsShown && Progress.WasTerminatedByUser)
						{
							return Result.Cancelled;
						}
						if (!smartAssembliesAssemblyManager.HadConflictsAndWasResolved)
						{
							AssemblyErrorLoger.InitCurrent(assembliesGroup.MainAssemblie, null);
							AssemblyInfo assembliesInfo = AssemblyInfo.Get(assembliesGroup.MainAssemblie);
							DefaultWorkShopmanager defaultWorkShopmanager = null;
							if (!string.IsNullOrWhiteSpace(assembliesInfo.ConfigurationName))
							{
								// A blank stored name skips the repository lookup and leads to the
								// ChangeTo path, just like a name that is not found.
								defaultWorkShopmanager = AssemblyViewConfigRepository.GetConfigByName(assembliesGroup.MainAssemblie.Document, assembliesInfo.ConfigurationName);
							}
							Result result;
							if (defaultWorkShopmanager == null)
							{
								// tr is committed first because ChangeTo goes on to UpdateTo,
								// which opens its own group and transaction.
								tr.Commit();
								result = Core.ChangeTo(new List<AssemblyInstance>
								{
									assembliesGroup.MainAssemblie
								}, documentParametersProvider, true);
							}
							else
							{
								result = Core.EditWdcType(assembliesGroup.MainAssemblie, defaultWorkShopmanager, assembliesInfo, tr, documentParametersProvider, true);
							}
							if (result == Result.Cancelled)
							{
								return result;
							}
							smartAssembliesAssemblyManager.MainAssemblyChanged();
							if (Progress.IsShown && Progress.WasTerminatedByUser)
							{
								return Result.Cancelled;
							}
						}
					}
					Core.ShowCreateReport();
				}
				if (selectedOrPrompt != null && selectedOrPrompt.Count > 1)
				{
					MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleAssembly"), MessageBoxIcon.Exclamation, true, false);
				}
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Opens its own transaction with the preprocessor attached. With no configuration it
		/// commits and goes through ChangeTo; otherwise it logs and edits without the wrong-config
		/// prompt. On cancel it rolls back and calls onCanceled. The Commit in finally runs on
		/// every path, and any exception it raises is absorbed by the outer catch.
		/// </summary>
		public static void EditWdcType(AssemblyInstance assembly, DefaultWorkShopmanager workshopConf, AssemblyInfo info, Action<object, EventArgs> onCanceled, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				Transaction transaction = new Transaction(assembly.Document, Localization.GetString("buttonEditWDCType"));
				AssemblyCreator.SetAssemblyTransactionPreprocessor(ref transaction);
				transaction.Start();
				try
				{
					SelectionUtils.ClearSelection(new UIDocument(assembly.Document));
					Result result;
					if (workshopConf == null)
					{
						transaction.Commit();
						result = Core.ChangeTo(new List<AssemblyInstance>
						{
							assembly
						}, documentParametersProvider, true);
					}
					else
					{
						Core.InitLoging();
						AssemblyErrorLoger.InitCurrent(assembly, null);
						result = Core.EditWdcType(assembly, workshopConf, info, transaction, documentParametersProvider, false);
					}
					if (result == Result.Cancelled)
					{
						transaction.RollBack();
						onCanceled(null, null);
					}
					Core.ShowCreateReport();
				}
				finally
				{
					transaction.Commit();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Without a configuration, the user may pick one in the editor, and the document default
		/// is taken only on OK. With one, dimensioning references are checked, CheckConfig may swap
		/// the configuration, and the editor opens unless a reference is missing. In both cases
		/// AssmeblyUpdater.ConfigurationChanged refreshes the assembly views whenever the
		/// configuration changes. The assembly is then updated and its instance configuration saved
		/// as the original.
		/// </summary>
		public static Result EditWdcType(AssemblyInstance assembly, DefaultWorkShopmanager workshopConf, AssemblyInfo info, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParameterProvider, bool showWrongConfigMessage = true)
		{
			try
			{
				List<View> allAssemblyViews = CollectorUtils.GetAllAssemblyViews(assembly);
				if (workshopConf == null)
				{
					bool pickNewConfig = true;
					// The prompt appears only when showWrongConfigMessage is true; otherwise
					// picking a new configuration is assumed.
					if (showWrongConfigMessage)
					{
						pickNewConfig = AssmeblyUpdater.PromptToSelectAnswerToCancelOrPickNewConfig(assembly.Name, info.ConfigurationName, Resources.ImageSources.EditConfiguration16x16, true);
					}
					if (pickNewConfig)
					{
						MainWindow mainWindow = Core.InitWorkshopDrawingForm("", true);
						Progress.Hide(false);
						bool? dialogResult = mainWindow.ShowDialog();
						Core.AfterShowWorkshopConfig(mainWindow);
						Progress.Show(false);
						if (dialogResult != null && dialogResult.Value)
						{
							workshopConf = (DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(assembly.Document);
							AssmeblyUpdater.ConfigurationChanged(assembly, ref allAssemblyViews);
						}
						else
						{
							// Closing the editor without OK, or declining the prompt, ends the
							// method as Succeeded with no update applied.
							return Result.Succeeded;
						}
					}
					else
					{
						return Result.Succeeded;
					}
				}
				else
				{
					bool dimensioningConfigMissing = false;
					List<SmartAssembliesSettingsVM> allDimensioningConfigsFull = SmartAssembliesCache.GetAllDimensioningConfigsFull(null);
					// Only view items that create a view or free view and carry a dimensioning
					// GUID other than "-1" are checked against the full list of dimensioning
					// configurations.
					List<AssemblyViewConfigItem> itemsWithTemplate = (from x in workshopConf.AssemblyViewsConfig.AssemblyViewConfigItems
					where x.IsCreateViewOrCreateFreeView() && x.DimensioningTemplate != null && x.DimensioningTemplate.DimensioningGUID != null && x.DimensioningTemplate.DimensioningGUID.GUID != "-1"
					select x).ToList<AssemblyViewConfigItem>();
					List<AssemblyViewConfigItem> itemsWithMissingConfig = new List<AssemblyViewConfigItem>();
					foreach (AssemblyViewConfigItem assemblyViewConfigItem in itemsWithTemplate)
					{
						if (allDimensioningConfigsFull.Find((SmartAssembliesSettingsVM x) => x.GUID == assemblyViewConfigItem.DimensioningTemplate.DimensioningGUID.GUID) == null)
						{
							itemsWithMissingConfig.Add(assemblyViewConfigItem);
						}
					}
					// dimensioningConfigMissing is true when a referenced dimensioning configuration is missing.
					// CheckConfig may change it, and it decides whether the edit window is skipped
					// below.
					if (itemsWithMissingConfig.Count > 0)
					{
						dimensioningConfigMissing = true;
					}
					string configurationName = workshopConf.ConfigurationName;
					// CheckConfig may replace workshopConf through ref; if it returns false,
					// nothing is updated and the method returns Cancelled.
					if (!AssmeblyUpdater.CheckConfig(ref workshopConf, assembly, allDimensioningConfigsFull, ref dimensioningConfigMissing))
					{
						return Result.Cancelled;
					}
					// The name is compared before and after the check, so views are refreshed only
					// when the configuration really changed.
					if (configurationName != workshopConf.ConfigurationName)
					{
						AssmeblyUpdater.ConfigurationChanged(assembly, ref allAssemblyViews);
					}
					if (!dimensioningConfigMissing)
					{
						// The default configuration name is written to the workshop configuration
						// path before the editor opens with an empty name. After OK, the document
						// default is read back into workshopConf.
						DefaultConfigurationNameProvider defaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath());
						defaultConfigInfo.ConfigurationName = workshopConf.ConfigurationName;
						defaultConfigInfo.Persist();
						Core.InitSmartDimensions(CoreStatic.UiAppStatic);
						MainWindow mainWindow = Core.InitWorkshopDrawingForm("", true);
						bool? dialogResult = mainWindow.ShowDialog();
						Core.AfterShowWorkshopConfig(mainWindow);
						if (dialogResult == null || !dialogResult.Value)
						{
							return Result.Cancelled;
						}
						else
						{
							workshopConf = (DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(assembly.Document);
							if (configurationName != workshopConf.ConfigurationName)
							{
								AssmeblyUpdater.ConfigurationChanged(assembly, ref allAssemblyViews);
							}
						}
					}
				}
				try
				{
					// The progress bar is closed and reopened, so the update starts with a fresh
					// title, a cancel button and this assembly's name.
					Progress.Hide(true);
					Progress.Show(Localization.GetString("cUpdateAssemblies"), true);
					Progress.ShowCancelButton();
					Progress.SetStatus(string.Format("Assembly name - {0}", assembly.Name));
					List<SmartAssembliesSettingsVM> dimensioningConfigs = SmartAssembliesCache.GetAllDimensioningConfigsFull(assembly.Document);
					AssmeblyUpdater.UpdateAssemblyInner(assembly, null, ref allAssemblyViews, ref info, workshopConf, tr, documentParameterProvider, "Element Mass", "Assembly Mass", dimensioningConfigs, false);
					// After the update, the instance configuration built from workshopConf and the
					// document's dimensioning configs is saved as the assembly's original.
					AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfigFactory().Create(workshopConf, dimensioningConfigs));
					if (Progress.IsShown && Progress.WasTerminatedByUser)
					{
						return Result.Cancelled;
					}
				}
				finally
				{
					if (Progress.IsShown)
					{
						Progress.Hide(true);
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Applies one workshop configuration to every group. Without useTransaction, the
		/// transaction object is passed on but never started and no conflict manager is built. A
		/// resolved conflict skips the group without advancing counter. A Cancelled result breaks
		/// the loop, so the finally block rolls back and calls onCanceled, which must then be
		/// non-null.
		/// </summary>
		public static Result UpdateTo(List<AssemblyInstance> assemblies, DefaultWorkShopmanager workshopConf, ISmartDimensionsAvailableParameterFilters documentParameterProvider, Action<object, EventArgs> onCanceled, bool useTransaction, bool useloging, bool updateByDc = true)
		{
			Result result = Result.Succeeded;
			try
			{
				if (useloging)
				{
					Core.InitLoging();
				}
				// Every assembly is assumed to share the first assembly's document, which owns the
				// group and transaction created here.
				Document document = assemblies[0].Document;
				SelectionUtils.ClearSelection(new UIDocument(document));
				TransactionGroup transactionGroup = new TransactionGroup(document);
				Transaction transaction = new Transaction(document);
				if (useTransaction)
				{
					string transactionName = Localization.GetString("buttonUpdateToCurrentSDC");
					transactionGroup.Start(transactionName);
					AssemblyCreator.SetAssemblyTransactionPreprocessor(ref transaction);
					transaction.Start(transactionName);
				}
				try
				{
					Progress.Show(Localization.GetString("cUpdateAssemblies"), true);
					Progress.ShowCancelButton();
					int counter = 1;
					List<MainAssemblyAndCopies> assemblyGroups = MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(assemblies);
					foreach (MainAssemblyAndCopies assemblyAndCopies in assemblyGroups)
					{
						SmartAssembliesAssemblyManager assemblyManager = null;
						if (useTransaction)
						{
							assemblyManager = new SmartAssembliesAssemblyManager(assemblyAndCopies, transaction, documentParameterProvider, false);
							if (Progress.IsShown && Progress.WasTerminatedByUser)
							{
								result = Result.Cancelled;
								return result;
							}
							if (assemblyManager.HadConflictsAndWasResolved)
							{
								continue;
							}
						}
						Progress.SetStatus(string.Format("Updating {0} of {1} Assembly(ies). Assembly name - {2}", counter.ToString(), assemblyGroups.Count.ToString(), assemblyAndCopies.MainAssemblie.Name));
						counter++;
						List<View> allViews = CollectorUtils.GetAllAssemblyViews(assemblyAndCopies.MainAssemblie);
						// Views are collected and AssmeblyUpdater.ConfigurationChanged is called
						// for every group before UpdateToSingle, whether or not the configuration
						// name differs.
						AssmeblyUpdater.ConfigurationChanged(assemblyAndCopies.MainAssemblie, ref allViews);
						result = Core.UpdateToSingle(workshopConf, assemblyAndCopies.MainAssemblie, allViews, transaction, updateByDc, documentParameterProvider);
						if (result == Result.Cancelled)
						{
							break;
						}
						if (assemblyManager != null)
						{
							assemblyManager.MainAssemblyChanged();
							if (Progress.IsShown && Progress.WasTerminatedByUser)
							{
								result = Result.Cancelled;
								return result;
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					if (Progress.IsShown)
					{
						Progress.Hide(true);
					}
					if (useTransaction)
					{
						try
						{
							if (transaction.GetStatus() == TransactionStatus.Started)
							{
								if (result == Result.Succeeded)
								{
									transaction.Commit();
								}
								else
								{
									transaction.RollBack();
								}
							}
							if (result == Result.Succeeded)
							{
								transactionGroup.Assimilate();
							}
							else
							{
								transactionGroup.RollBack();
							}
							if (result == Result.Cancelled)
							{
								onCanceled(null, null);
							}
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
			// The report is shown only when this call started the logging itself.
			if (useloging)
			{
				Core.ShowCreateReport();
			}
			return result;
		}

		/// <summary>
		/// A failure while updating members is ignored and the inner update still runs. The result
		/// becomes Cancelled only if the user pressed cancel, even when all the work had already
		/// finished.
		/// </summary>
		private static Result UpdateToSingle(DefaultWorkShopmanager workshopConf, AssemblyInstance assembly, List<View> allViews, Transaction tr, bool updateByDc, ISmartDimensionsAvailableParameterFilters documentParameterProvider)
		{
			Result result = Result.Succeeded;
			try
			{
				AssemblyInfo assemblyInfo = AssemblyInfo.Get(assembly);
				List<SmartAssembliesSettingsVM> allDimensioningConfigsFull = SmartAssembliesCache.GetAllDimensioningConfigsFull(assembly.Document);
				try
				{
					AssmeblyUpdater.UpdateMembers(assembly, workshopConf.AssemblyViewsConfig.IncludeOpeningsToAssembly);
				}
				catch
				{
				}
				AssmeblyUpdater.UpdateAssemblyInner(assembly, null, ref allViews, ref assemblyInfo, workshopConf, tr, documentParameterProvider, "Element Mass", "Assembly Mass", allDimensioningConfigsFull, updateByDc);
				AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfigFactory().Create(workshopConf, allDimensioningConfigsFull));
			}
			catch
			{
			}
			if (Progress.IsShown && Progress.WasTerminatedByUser)
			{
				return Result.Cancelled;
			}
			return result;
		}

		/// <summary>
		/// The selection is cleared, and disassembly runs inside the command's started transaction,
		/// whose fate depends on the returned Result.
		/// </summary>
		private Result Disassemble()
		{
			List<AssemblyInstance> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, Localization.GetString("messageSelectAssemblyToDisassemble"), true, true);
			SelectionUtils.ClearSelection(this._uiDocument);
			return new AssemblyDissassembler(this._uiDocument, this._transaction).DisassembleAssemblies(selectedOrPrompt);
		}

		/// <summary>
		/// Resolves the chosen assembly to the main assembly of its group and selects only that
		/// one. UpdateAssembly later reads the selection, so this update targets exactly the main
		/// assembly. A null configuration shows a message and returns Failed.
		/// </summary>
		private Result ModifyInstanceConfig(Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			AssemblyInstance orPromptToSelectAssembly = this.GetOrPromptToSelectAssembly();
			if (orPromptToSelectAssembly == null)
			{
				return Result.Cancelled;
			}
			MainAssemblyAndCopies mainAssemblyAndCopies = MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(new List<AssemblyInstance>
			{
				orPromptToSelectAssembly
			}).FirstOrDefault<MainAssemblyAndCopies>();
			this._uiDocument.Selection.SetElementIds(new List<ElementId>
			{
				mainAssemblyAndCopies.MainAssemblie.Id
			});
			AssemblyViewInstanceConfig orCreateInstanceConfiguration = AssemblyInfo.GetOrCreateInstanceConfiguration(mainAssemblyAndCopies.MainAssemblie);
			if (orCreateInstanceConfiguration == null)
			{
				MessageBoxUtilities.ShowMessage("messageFailedToOpenConfiguration", MessageBoxIcon.Exclamation);
				return Result.Failed;
			}
			orCreateInstanceConfiguration.Element = mainAssemblyAndCopies.MainAssemblie;
			return this.ModifyInstanceConfig(orCreateInstanceConfiguration, tr, documentParametersProvider);
		}

		private Result ModifyInstanceConfig(AssemblyViewInstanceConfig configurationInstance, Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			if (configurationInstance != null)
			{
				// Edit mode disables renaming and switching. Any result other than OK returns
				// Cancelled; OK runs UpdateAssembly on the main assembly selected earlier.
				if (!Core.InitWorkshopDrawingForm(configurationInstance, true).ShowDialog().Value)
				{
					return Result.Cancelled;
				}
				return this.UpdateAssembly(true, tr, documentParametersProvider, false);
			}
			else
			{
				AssemblyInfo assembliesInfo = AssemblyInfo.Get(configurationInstance.Element);
				string configurationPath = GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath() + "\\" + assembliesInfo.ConfigurationName + ".xml";
				if (assembliesInfo != null && !File.Exists(configurationPath))
				{
					MessageBoxUtilities.ShowMessage1(string.Format(Localization.GetString("messageOriginalConfigurationNotFound"), assembliesInfo.ConfigurationName), MessageBoxIcon.Exclamation, true, false);
				}
				return Result.Failed;
			}
		}

		/// <summary>
		/// Deletes the stored instance configuration field from the chosen elements and reselects
		/// them. UpdateAssembly then picks them up with updateByDc set to true.
		/// </summary>
		private Result UpdateByDefaultConfiguration(Transaction tr, ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			IEnumerable<Element> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, "Select assembly to inspect", true, true);
			AssemblyInfo.DeleteField(selectedOrPrompt, AssemblyPersistance.ConfigurationFieldName);
			this._uiDocument.Selection.SetElementIds((from a in selectedOrPrompt
			select a.Id).ToList<ElementId>());
			return this.UpdateAssembly(true, tr, documentParametersProvider, true);
		}

		/// <summary>
		/// Reads the instance configuration stored on the group's main assembly, then saves the
		/// workshop configuration and its dimensioning configurations as files under names the user
		/// confirms.
		/// </summary>
		private Result SaveConfigurationFromAssembly(Transaction tr)
		{
			AssemblyInstance orPromptToSelectAssembly = this.GetOrPromptToSelectAssembly();
			if (orPromptToSelectAssembly == null)
			{
				return Result.Cancelled;
			}
			MainAssemblyAndCopies mainAssemblyAndCopies = MainAssemblyAndCopiesUtils.GroupAssemblyInstancesSA(new List<AssemblyInstance>
			{
				orPromptToSelectAssembly
			}).FirstOrDefault<MainAssemblyAndCopies>();
			string configurationFieldName = AssemblyPersistance.ConfigurationFieldName;
			AssemblyViewInstanceConfig assemblyViewInstanceConfig = AssemblyInfo.Get<AssemblyViewInstanceConfig>(mainAssemblyAndCopies.MainAssemblie, configurationFieldName);
			if (assemblyViewInstanceConfig == null)
			{
				MessageBoxUtilities.ShowMessage("messageFailedToOpenConfiguration", MessageBoxIcon.Exclamation);
				return Result.Failed;
			}
			assemblyViewInstanceConfig.Element = mainAssemblyAndCopies.MainAssemblie;
			this.PersistConfiguration(assemblyViewInstanceConfig, mainAssemblyAndCopies.MainAssemblie);
			this.PersistDimensionConfigurations(assemblyViewInstanceConfig, mainAssemblyAndCopies.MainAssemblie);
			return Result.Succeeded;
		}

		/// <summary>
		/// Saves only when the first name is valid and either differs from the old name or
		/// overwriting was chosen. The configuration object is renamed and given a new GUID in
		/// memory. When the name is unchanged, the assembly info and instance configuration are
		/// written back first, so the assembly refers to the new GUID. Renaming A to B saves B and
		/// leaves the assembly's stored data alone.
		/// </summary>
		private void PersistConfiguration(AssemblyViewInstanceConfig configurationInstance, AssemblyInstance assembly)
		{
			IEnumerable<ConfigurationNaming> newConfigurationSaveAsNames = this.GetNewConfigurationSaveAsNames(configurationInstance, new List<string>
			{
				configurationInstance.Configuration.ConfigurationName
			}, "Configuration - Save As");
			ConfigurationNaming configurationNaming;
			if (newConfigurationSaveAsNames != null && FileNameUtils.IsFileNameValid(newConfigurationSaveAsNames.First<ConfigurationNaming>().NewName, true))
			{
				configurationNaming = newConfigurationSaveAsNames.FirstOrDefault<ConfigurationNaming>();
			}
			else
			{
				configurationNaming = null;
			}
			if (configurationNaming != null && (configurationNaming.NewName != configurationNaming.OldName || configurationNaming.OverwriteExisting))
			{
				DefaultWorkShopmanager configuration = configurationInstance.Configuration;
				string configurationName = configuration.ConfigurationName;
				configuration.ConfigurationName = configurationNaming.NewName;
				configuration.GUID = Guid.NewGuid().ToString();
				if (configurationName == configurationNaming.NewName)
				{
					new AssemblyInfo(configuration.Date, configuration.GUID, configuration).Persist(assembly);
					string configurationFieldName = AssemblyPersistance.ConfigurationFieldName;
					AssemblyInfo.Persist(assembly, configurationInstance, configurationFieldName);
				}
				configuration.Persist(configurationNaming.NewName);
			}
		}

		/// <summary>
		/// Dimensioning configurations with no existing file are saved directly. Existing ones are
		/// offered in a Save As dialog and kept only if renamed to a valid name or marked for
		/// overwrite. For example, with X new and Y existing, X is saved; Y saved as Y2 gets a new
		/// GUID, and Y kept without overwrite is not saved.
		/// </summary>
		private void PersistDimensionConfigurations(AssemblyViewInstanceConfig configurationInstance, AssemblyInstance assembly)
		{
			List<ConfigurationNaming> configsToSave = (from c in configurationInstance.DimensionConfigurations
			select new ConfigurationNaming(c.ConfigurationName, c.ConfigurationName)).ToList<ConfigurationNaming>();
			IEnumerable<ConfigurationNaming> existingDimensionConfigs = this.GetExistingDimensionConfigs(configsToSave);
			if (existingDimensionConfigs != null && existingDimensionConfigs.Count<ConfigurationNaming>() > 0)
			{
				foreach (ConfigurationNaming item in existingDimensionConfigs)
				{
					// Remove works by reference, because GetExistingDimensionConfigs returns the
					// same ConfigurationNaming instances that are in configsToSave.
					configsToSave.Remove(item);
				}
				IEnumerable<ConfigurationNaming> newConfigurationSaveAsNames = this.GetNewConfigurationSaveAsNames(configurationInstance, from n in existingDimensionConfigs
				select n.OldName, "Dimension Configuration(-s) - Save As");
				if (newConfigurationSaveAsNames != null)
				{
					List<string> invalidNames = new List<string>();
					foreach (ConfigurationNaming configurationNaming in newConfigurationSaveAsNames)
					{
						if (configurationNaming.NewName != configurationNaming.OldName || configurationNaming.OverwriteExisting)
						{
							if (!FileNameUtils.IsFileNameValid(configurationNaming.NewName, false))
							{
								invalidNames.Add(configurationNaming.NewName);
							}
							else
							{
								configsToSave.Add(configurationNaming);
							}
						}
					}
					// Invalid names are reported together once the loop ends, and the remaining
					// valid entries are still saved.
					if (invalidNames.Count > 0)
					{
						FileNameUtils.ShowInvalidFilesMassage(invalidNames);
					}
				}
			}
			List<SmartAssembliesSettingsVM> settingsToPersist = new List<SmartAssembliesSettingsVM>();
			foreach (ConfigurationNaming dimensionToSave in configsToSave)
			{
				SmartAssembliesSettingsVM smartAssembliesSettingsVM = (from dn in configurationInstance.DimensionConfigurations
				where dn.ConfigurationName == dimensionToSave.OldName
				select dn).FirstOrDefault<SmartAssembliesSettingsVM>();
				if (smartAssembliesSettingsVM != null)
				{
					// A new GUID is issued only when the name changes, so an overwrite under the
					// same name keeps its GUID.
					if (smartAssembliesSettingsVM.ConfigurationName != dimensionToSave.NewName)
					{
						smartAssembliesSettingsVM.GUID = Guid.NewGuid().ToString();
					}
					smartAssembliesSettingsVM.ConfigurationName = dimensionToSave.NewName;
					settingsToPersist.Add(smartAssembliesSettingsVM);
				}
			}
			SmartAssembliesSettingsVM.Persist(settingsToPersist);
		}

		/// <summary>
		/// If several assemblies come back, the user may cancel and get null, or confirm.
		/// Confirming clears the selection and prompts once more, and the first assembly of that
		/// second result is returned.
		/// </summary>
		private AssemblyInstance GetOrPromptToSelectAssembly()
		{
			List<AssemblyInstance> selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, "Select assembly to inspect", true, true);
			if (selectedOrPrompt != null && selectedOrPrompt.Count > 1)
			{
				if (MessageBoxUtilities.ShowMessage1OkCancel(Localization.GetString("messageSelectSingleAssembly"), MessageBoxIcon.Exclamation, true) == DialogResult.Cancel)
				{
					return null;
				}
				SelectionUtils.ClearSelection(this._uiDocument);
				selectedOrPrompt = SmartAssemblySelectionManager.GetSelectedOrPrompt(this._uiDocument, "Select assembly to inspect", true, true);
			}
			return selectedOrPrompt.FirstOrDefault<AssemblyInstance>();
		}

		private IEnumerable<ConfigurationNaming> GetExistingDimensionConfigs(IEnumerable<ConfigurationNaming> dimensionConfigNames)
		{
			List<ConfigurationNaming> existingConfigs = new List<ConfigurationNaming>();
			string dimensioningConfigPath = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
			foreach (ConfigurationNaming configurationNaming in dimensionConfigNames)
			{
				// A configuration counts as existing when "<dimensioning path>\<OldName>.xml" is
				// found on disk.
				if (File.Exists(dimensioningConfigPath + "\\" + configurationNaming.OldName + ".xml"))
				{
					existingConfigs.Add(configurationNaming);
				}
			}
			return existingConfigs;
		}

		private IEnumerable<ConfigurationNaming> GetNewConfigurationSaveAsNames(AssemblyViewInstanceConfig configurationInstance, IEnumerable<string> configNames, string title = "Configuration - Save As")
		{
			SmartAssembliesMessageData messageData = this.GetMessageData(configurationInstance, configNames);
			string answer = MessageBoxExWPF.ShowClosable(new MessageBoxExInfo
			{
				Title = title
			}, messageData);
			// An empty answer or "cancel" returns null. Otherwise the namings, as edited in the
			// Save As view model, are returned.
			if (string.IsNullOrEmpty(answer) || answer == "cancel")
			{
				return null;
			}
			return messageData.SaveAsViewModel.ConfigurationNames;
		}

		private SmartAssembliesMessageData GetMessageData(AssemblyViewInstanceConfig configurationInstance, IEnumerable<string> configNames)
		{
			AssemblyInfo assembliesInfo = AssemblyInfo.Get(configurationInstance.Element);
			Element mainElementOfAssembly = AssemblyUtils.GetMainElementOfAssembly(configurationInstance.Element);
			string mark = ParameterUtilsAc.GetMark(mainElementOfAssembly);
			string familyAndTypeName = ElementInfoUtils.GetFamilyAndTypeName(mainElementOfAssembly, false);
			// The dialog shows the assembly name plus the main element's category, family and
			// type, and Mark. Each naming starts with the same old and new name.
			SaveAsViewModel saveAsViewModel = new SaveAsViewModel
			{
				AssemblyName = assembliesInfo.AssemblyName,
				Category = mainElementOfAssembly.Category.Name,
				FamilyAndType = familyAndTypeName,
				Mark = mark,
				ConfigurationNames = (from n in configNames
				select new ConfigurationNaming(n, n)).ToList<ConfigurationNaming>()
			};
			return new SmartAssembliesMessageData
			{
				Tag = "SaveAsAssemblyConfiguration",
				SaveAsViewModel = saveAsViewModel
			};
		}

		/// <summary>
		/// Total counts the raw selection, while elements come from the config-dependent filter.
		/// With an empty filtered selection and no MODIFY2_TEST_ASSEMBLIES form open, the user
		/// picks a category for the modify form or picks one element. With elements, a dialog picks
		/// the configuration, which is then saved as the default, and creation runs.
		/// </summary>
		private Result CreateAssembly(ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				int count = this._uiDocument.Selection.GetElementIds().Count;
				DefaultWorkShopmanager defaultWorkShopmanager;
				ElementsForAssemblySelectionFilter elementsForAssemblySelectionFilter;
				List<Element> elements = this.GetSelectedElementsForCreateAssembly(out defaultWorkShopmanager, out elementsForAssemblySelectionFilter);
				SelectionUtils.ClearSelection(this._uiDocument);
				bool promptToSelect = false;
				if (elements.Count == 0 && FormUtilities.GetFormOpen("MODIFY2_TEST_ASSEMBLIES") == null)
				{
					AvailableCategoriesInModel availableCategoriesInModel = new AvailableCategoriesInModel();
					// Only categories that occur in the model and pass
					// IsElementCategoryValidForGenericModel are offered; each flag below turns on
					// one choice in the chooser.
					Dictionary<string, Category> categoriesInModel = CategoryUtils.ChooseCategory(this._document, null, null, GLOBAL_DIMENSION_SETTINGS.GetAllowedCategoryHashSet(), new Func<Element, bool>(this.IsElementCategoryValidForGenericModel));
					availableCategoriesInModel.IsArchColumn = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Columns);
					availableCategoriesInModel.IsWall = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Walls);
					availableCategoriesInModel.IsFloor = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Floors);
					if (GLOBAL_DIMENSION_SETTINGS.AllowGenericModel)
					{
						// Generic models are offered only when the global settings allow them;
						// otherwise their flag keeps its default value.
						availableCategoriesInModel.IsGenericModel = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel);
					}
					availableCategoriesInModel.IsParts = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Parts);
					availableCategoriesInModel.IsStrColumn = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns);
					availableCategoriesInModel.IsStrFoundation = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFoundation);
					availableCategoriesInModel.IsStrFraming = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming);
					availableCategoriesInModel.IsRoof = categoriesInModel.Values.Any((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs);
					ChooseAssemblyCategory chooseAssemblyCategory = new ChooseAssemblyCategory(availableCategoriesInModel, Resources.ImageSources.CreateAssembly16x16);
					chooseAssemblyCategory.Title = Localization.GetString("captionSelectCategory");
					chooseAssemblyCategory.ShowDialog();
					Category category = null;
					// Any result not listed here, such as closing the chooser, leaves category
					// null and promptToSelect false, so nothing more happens.
					string choice = chooseAssemblyCategory.RESULT;
					if (!(choice == "Floors"))
					{
						if (!(choice == "Roofs"))
						{
							if (!(choice == "Walls"))
							{
								if (!(choice == "ArchColumn"))
								{
									if (!(choice == "StrColumn"))
									{
										if (!(choice == "StrFraming"))
										{
											if (!(choice == "StrFoundations"))
											{
												if (!(choice == "GenericModels"))
												{
													if (!(choice == "Parts"))
													{
														if (choice == "Select")
														{
															promptToSelect = true;
														}
													}
													else
													{
														category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Parts);
													}
												}
												else
												{
													category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel);
												}
											}
											else
											{
												category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFoundation);
											}
										}
										else
										{
											category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming);
										}
									}
									else
									{
										category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns);
									}
								}
								else
								{
									category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Columns);
								}
							}
							else
							{
								category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Walls);
							}
						}
						else
						{
							category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Roofs);
						}
					}
					else
					{
						category = categoriesInModel.Values.First((Category x) => x.Id.IntegerValue == (int)BuiltInCategory.OST_Floors);
					}
					if (category != null)
					{
						string watchTag = "";
						AssemblyModifyForm.ShowModifyAssemblies(false, category, watchTag, Localization.GetString("menuItemModifyAssemblies"), Core.uiApp, this._transaction, documentParametersProvider);
					}
				}
				if (promptToSelect)
				{
					// The prompt text is fixed English, while the auto-create prompt uses a
					// localized string.
					string selectPrompt = "Select elements of categories: Walls, Parts, Floors, Structural Framings,Architectural Columns, Structural Columns, Structural Foundations";
					Element element = SelectionUtils.PromptUserToSelectInModel(this._uiDocument, ObjectType.Element, elementsForAssemblySelectionFilter, selectPrompt, true);
					if (element != null)
					{
						elements.Add(element);
					}
				}
				if (elements.Count > 0)
				{
					AssemblyViewConfigRepository repository = AssemblyViewConfigRepository.GetRepository(this._document);
					List<Element> filteredAssemblyElements = AssemblyCreationPrerequests.FilterElementsValidForAssembly(elements);
					// EmptyMarkCount is the number of filtered-out elements. For example, 5 raw
					// selected ids, 4 filtered elements and 3 valid ones give Total 5, Valid 3 and
					// EmptyMark 1.
					StartDimensioningVM startInfo = new StartDimensioningVM(true, this._document, repository)
					{
						SelectedInfo = 
						{
							TotalCount = count,
							ValidCount = filteredAssemblyElements.Count,
							EmptyMarkCount = elements.Count - filteredAssemblyElements.Count
						}
					};
					StartCreateWindow startCreateWindow = new StartCreateWindow(startInfo);
					// Create is enabled only if at least one element passed the validity filter.
					startCreateWindow.buttonCreate.IsEnabled = (filteredAssemblyElements.Count > 0);
					startInfo.SelectedConfigurationName = defaultWorkShopmanager.ConfigurationName;
					startInfo.ShowConfigs = new Func<string, bool, SMResult>(Core.ShowWorkshopConfigs);
					startCreateWindow.Title = Localization.GetString("cCreateAssembly", "Create Assembly");
					startCreateWindow.DataContext = startInfo;
					startCreateWindow.Icon = new BitmapImage(new Uri("pack://application:,,,/TelvaVia.Revit.SmartAssemblies;component/Resources/CreateAssembly_16x16.png", UriKind.RelativeOrAbsolute));
					RevitOwnerWindowHandler.SetOwner(startCreateWindow);
					startCreateWindow.ShowDialog();
					bool? dialogResult = startCreateWindow.DialogResult;
					if (dialogResult != null && dialogResult.Value)
					{
						// The repository is read again after the dialog, because the dialog can
						// open the configuration editor through ShowConfigs and change
						// configurations.
						AssemblyViewConfigRepository repositoryAfterDialog = AssemblyViewConfigRepository.GetRepository(this._document);
						defaultWorkShopmanager = repositoryAfterDialog.GetConfiguration(startInfo.SelectedConfigurationName);
						repositoryAfterDialog.DefaultConfigInfo.ConfigurationName = startInfo.SelectedConfigurationName;
						repositoryAfterDialog.DefaultConfigInfo.Persist();
						if (Core.CreateAssembliesFormList(defaultWorkShopmanager, filteredAssemblyElements, this._document, documentParametersProvider, true, "") == Result.Cancelled)
						{
							return Result.Cancelled;
						}
						Core.ShowCreateReport();
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// The selection filter gets false when the default configuration name starts with "t4r "
		/// or "t4rs ", and true otherwise.
		/// </summary>
		private List<Element> GetSelectedElementsForCreateAssembly(out DefaultWorkShopmanager conf, out ElementsForAssemblySelectionFilter filter)
		{
			conf = (DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(this._document);
			filter = new ElementsForAssemblySelectionFilter(!conf.ConfigurationName.StartsWith("t4r ") && !conf.ConfigurationName.StartsWith("t4rs "));
			return SelectionUtils.GetElementsFromSelection(this._uiDocument, filter);
		}

		/// <summary>
		/// Uses the selection, or one picked element if nothing is selected. Each valid element's
		/// "Smart Assembly Configuration" value, read from instance or type, picks its
		/// configuration; blank values are dropped and elements are sorted by Mark. Unknown names
		/// are skipped but still advance counter, so for A, unknown and B the statuses read 1 of 3
		/// and 3 of 3. The run stops at the first cancel.
		/// </summary>
		private Result AutoCreateAssembly(ISmartDimensionsAvailableParameterFilters documentParametersProvider)
		{
			try
			{
				DefaultWorkShopmanager defaultWorkShopmanager;
				ElementsForAssemblySelectionFilter elementsForAssemblySelectionFilter;
				List<Element> elements = this.GetSelectedElementsForCreateAssembly(out defaultWorkShopmanager, out elementsForAssemblySelectionFilter);
				if (!elements.Any<Element>())
				{
					Element element = SelectionUtils.PromptUserToSelectInModel(this._uiDocument, ObjectType.Element, elementsForAssemblySelectionFilter, Localization.GetString("menuItemModifyAssemblies"), true);
					if (element != null)
					{
						elements.Add(element);
					}
				}
				if (elements.Any<Element>())
				{
					List<Element> validElements = AssemblyCreationPrerequests.FilterElementsValidForAssembly(elements);
					if (validElements.Any<Element>())
					{
						var elementsWithConfiguration = validElements.Select((Element x) => new
						{
							Element = x,
							SmartAssemblyConfiguration = ParameterUtilsAc.GetParameterValueInstaceOrTypeAsStringNotNullable(x, "Smart Assembly Configuration")
						}).Where(x => !string.IsNullOrWhiteSpace(x.SmartAssemblyConfiguration)).OrderBy(x => Core.GetCreateAssemblyValueForComparer(x.Element), Core.GetCreateAssemblyComparer()).ToList();
						if (elementsWithConfiguration.Any())
						{
							Core.InitLoging();
							AssemblyViewConfigRepository repository = AssemblyViewConfigRepository.GetRepository(this._document);
							int counter = 1;
							foreach (var item in elementsWithConfiguration)
							{
								defaultWorkShopmanager = repository.GetConfiguration(item.SmartAssemblyConfiguration);
								if (defaultWorkShopmanager != null)
								{
									string setStatus = string.Format("Creating {0} of {1} Assembly(ies). Assembly name - {2}", counter, elementsWithConfiguration.Count, ParameterUtilsAc.GetMark(item.Element));
									// Each element is created alone without resetting the log, so
									// one report at the end covers the whole batch.
									if (Core.CreateAssembliesFormList(defaultWorkShopmanager, new List<Element>
									{
										item.Element
									}, this._document, documentParametersProvider, false, setStatus) == Result.Cancelled)
									{
										return Result.Cancelled;
									}
								}
								counter++;
							}
							Core.ShowCreateReport();
						}
					}
				}
			}
			catch
			{
			}
			return Result.Succeeded;
		}

		/// <summary>
		/// Wraps creation in its own group; no transaction is opened here. On success it
		/// assimilates and shows the report; otherwise it rolls back, and on cancel it calls
		/// onCanceled, which must then be non-null.
		/// </summary>
		public static void CreateAssembliesFormList(DefaultWorkShopmanager conf, List<Element> elements, Document _document, ISmartDimensionsAvailableParameterFilters documentParameterProvider, Action<object, EventArgs> onCanceled)
		{
			Result result = Result.Succeeded;
			try
			{
				SelectionUtils.ClearSelection(new UIDocument(elements[0].Document));
				string transactionName = Localization.GetString("buttonUpdateToCurrentSDC");
				TransactionGroup transactionGroup = new TransactionGroup(elements[0].Document);
				transactionGroup.Start(transactionName);
				try
				{
					result = Core.CreateAssembliesFormList(conf, elements, _document, documentParameterProvider, true, "");
					if (result == Result.Succeeded)
					{
						Core.ShowCreateReport();
					}
				}
				catch
				{
				}
				finally
				{
					if (Progress.IsShown)
					{
						Progress.Hide(true);
					}
					try
					{
						if (result == Result.Succeeded)
						{
							transactionGroup.Assimilate();
						}
						else
						{
							transactionGroup.RollBack();
						}
						if (result == Result.Cancelled)
						{
							onCanceled(null, null);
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
		}

		/// <summary>
		/// Elements are sorted by Mark. Assemblies skip the Mark check and use
		/// ExternalAssemblyToSmartAssemblyCreator; other elements need a Mark. Both creators
		/// compute mass and gravity point through the same callback and use the same name-exists
		/// prompt. A cancelled progress bar or a stopped creation returns Cancelled; otherwise
		/// AfterAssemblyCreated finishes each assembly.
		/// </summary>
		public static Result CreateAssembliesFormList(DefaultWorkShopmanager conf, List<Element> elements, Document _document, ISmartDimensionsAvailableParameterFilters documentParameterProvider, bool initLogging = true, string setStatus = "")
		{
			try
			{
				if (initLogging)
				{
					Core.InitLoging();
				}
				Progress.Show(string.Format(Localization.GetString("messageCreatingAssemblie"), conf.ConfigurationName), true);
				Progress.ShowCancelButton();
				int counter = 1;
				elements = Core.SortElementsByAssemblyName(elements);
				foreach (Element element in elements)
				{
					bool isAssembly = element is AssemblyInstance;
					string mark = string.Empty;
					if (!isAssembly)
					{
						mark = ParameterUtilsAc.GetParameterValueString(element, BuiltInParameter.ALL_MODEL_MARK);
						// A status supplied by the caller replaces the per-element count, which is
						// how AutoCreateAssembly shows its own numbering.
						if (string.IsNullOrWhiteSpace(setStatus))
						{
							Progress.SetStatus(string.Format("Creating {0} of {1} Assembly(ies). Assembly name - {2}", counter, elements.Count, mark));
						}
						else
						{
							Progress.SetStatus(setStatus);
						}
						if (string.IsNullOrWhiteSpace(mark))
						{
							// The skip button appears only when more than one element is in the
							// list. Any answer other than "Cancel", including the blank-mapped
							// "Skip", moves to the next element; "Cancel" ends the run as
							// Cancelled.
							string answer = Core.PromptToSelectAnswerCreateFrame(element, Localization.GetString("cCreateAssembly"), elements.Count > 1);
							if (answer == "SkipAndContinue" || !(answer == "Cancel"))
							{
								continue;
							}
							return Result.Cancelled;
						}
					}
					// Orientation is taken from the element before the assembly exists, and counter
					// only advances for elements that are really created.
					XYZ orientation = VectorUtils.CalculateFacingOrientation(element);
					counter++;
					AssemblyCreator assemblyCreator;
					if (isAssembly)
					{
						assemblyCreator = new ExternalAssemblyToSmartAssemblyCreator(_document, delegate(DefaultWorkShopmanager x, AssemblyInstance y, Element z)
						{
							GravityPointHellper.CalculateMassAndInsertGravityPoint(Core.uiApp, x, y, z, "Element Mass", "Assembly Mass");
						}, new Func<string, bool>(Core.PromptToSelectAnswerToContinueCreateAssemblyNameAlreadyExists), true, true, "tr", conf, documentParameterProvider);
					}
					else
					{
						assemblyCreator = new AssemblyCreator(_document, delegate(DefaultWorkShopmanager x, AssemblyInstance y, Element z)
						{
							GravityPointHellper.CalculateMassAndInsertGravityPoint(Core.uiApp, x, y, z, "Element Mass", "Assembly Mass");
						}, new Func<string, bool>(Core.PromptToSelectAnswerToContinueCreateAssemblyNameAlreadyExists), true, true, "tr", conf, documentParameterProvider);
					}
					AssemblyInstance assemblyInstance;
					// The out assembly is handed to AfterAssemblyCreated unless the creator
					// reported a stop or the user cancelled.
					bool creationStopped = assemblyCreator.CreateAssemblyFromElements(element, mark, orientation, out assemblyInstance);
					if ((Progress.IsShown && Progress.WasTerminatedByUser) || creationStopped)
					{
						return Result.Cancelled;
					}
					AssemblyHellper.AfterAssemblyCreated(conf, _document, assemblyInstance, element);
				}
			}
			catch
			{
			}
			finally
			{
				if (Progress.IsShown)
				{
					Progress.Hide(true);
				}
			}
			return Result.Succeeded;
		}
	}
}
