/*
 * Creates and updates shop-drawing assemblies for trusses in Revit, and supplies the dialogs that
 * creation uses. CreateAssembly takes the selected or picked trusses and validates each one's Mark
 * as the assembly name. It builds each assembly with AssemblyCreator, then sets the volume
 * parameter, places grid annotations, adds dimensions and tags, and applies sheet templates, each
 * step in its own transaction. UpdateAssembly walks the selected assemblies, reruns the shared
 * updater, reloads each assembly's configuration, and repeats the volume, grid and dimension
 * steps. Both methods show the progress window at the start; each finally block hides it and
 * reports any errors that were logged.
 */
using Tallenex.Mui;
using Ac.ProgressBar;
using TelvaVia.ElementExtentions;
using TelvaVia.ElementUtils;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Validation;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Views.Annotations;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass;
using TelvaVia.Revit.SmartAssemblies.Core;
using TelvaVia.Revit.SmartAssemblies.TMP;
using TelvaVia.Truss.AssemblyTT.RT.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Pribedex.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Truss.AssemblyTT.RT.Workshop
{
    public class Assembly
    {
        /// <summary>
        /// Returns Succeeded after the loop even when elements were skipped or a step failed. Only
        /// a validation answer of Prompt_UserToFix ends the command early, with Cancelled.
        /// </summary>
        public static Result CreateAssembly(UIApplication uiApp)
        {
            // Declared outside the loop because CreateAssemblyFromElements writes it through out
            // for each element, and the null check below reads the value for the current element.
            AssemblyInstance assembly = default;
            try
            {
                var uiDoc = uiApp.ActiveUIDocument;
                var doc = uiDoc.Document;
                // The filter limits picks to trusses. An empty list goes straight to the finally
                // block.
                List<Element> elements = SelectionUtils.GetSelectedElementsOrPrompt(uiDoc, new TrussForAssemblySelectionFilter(), "Pick Truss");

                if (elements.Count > 0)
                {
                    Progress.Show("Creating", true);
                    Progress.ShowCancelButton();

                    // One default workshop configuration is used for every element. The as cast
                    // gives null if the configuration is another manager type.
                    var manager = AssemblyViewConfigRepository.GetDefaultConfig(doc) as DefaultWorkShopmanager;
                    // Prepares the error log once for the whole batch, so the finally block shows
                    // a single report covering every element.
                    AssemblyErrorLoger.Init();
                    // Built once and shared by the creator and the dimensioning step for all
                    // elements.
                    var dimensionsAvailableParameterFilterRepo = SmartDimensionsAvailableParametersProvider.Create(doc);
                    foreach (var element in elements)
                    {
                        var assemblyName = element.GetMark();
                        // The second argument tells the validator whether more than one truss is
                        // being processed. Prompt_UserToFix aborts the whole command with
                        // Cancelled, and the finally block still hides progress and shows the
                        // report. Prompt_Skip moves on to the next truss without creating
                        // anything.
                        var validationResult = new TrussAssemblyNameValidator(element, elements.Count > 1).Validate(assemblyName);
                        if (validationResult == ValidationResult.Prompt_UserToFix)
                        {
                            return Result.Cancelled;
                        }
                        else if (validationResult == ValidationResult.Prompt_Skip)
                        {
                            continue;
                        }

                        // The facing direction of the truss becomes the orientation passed to the
                        // creator.
                        var orientationVector = VectorUtils.CalculateFacingOrientation(element);

                        // Callback handed to the creator. It receives the manager, the new
                        // assembly and the source element, and writes the mass and a gravity
                        // point, passing the same parameter name for both name arguments.
                        void onElementAssemblyCreated(DefaultWorkShopmanager x, AssemblyInstance y, Element z)
                        {
                            GravityPointHellper.CalculateMassAndInsertGravityPoint(uiApp, x, y, z, "Framing Member Mass", "Framing Member Mass");
                        }

                        // Stored in a shared static before the creator runs.
                        CoreStatic.UiAppStatic = uiApp;

                        // The name-exists dialog is passed as a callback: true means skip and
                        // continue, false means cancel. The out parameter receives the new
                        // assembly.
                        new AssemblyCreator
                            (doc,
                            onElementAssemblyCreated,
                            PromptToSelectAnswerToContinueCreateAssemblyNameAlreadyExists,
                            false,false,
                            "tr",
                            manager, dimensionsAvailableParameterFilterRepo)
                            .CreateAssemblyFromElements(element, assemblyName, orientationVector, out assembly);

                        // Runs before the null check, so it is called even when no assembly was
                        // produced.
                        AssemblyHellper.AfterAssemblyCreated(manager, doc, assembly, element);

                        if (assembly != null)
                        {
                            // Collected once and reused by the grid, dimension and sheet steps.
                            var assemblyViews = CollectorUtils.GetAllAssemblyViews(assembly);

                            // One Transaction object is started and committed again for each step.
                            // Each step is therefore committed on its own, and a failure in one
                            // step does not stop the steps after it.
                            var transaction = new Transaction(doc, Tallenex.Mui.Localization.GetString("cCreateAssembly"));
                            transaction.Start();

                            //Update volume
                            var assemblyElements = AssemblyUtils.GetAllAssemblyElements(assembly);
                            // Volume is summed over every element in the assembly, not only the
                            // selected truss.
                            assembly.SetParameterValue("Framing Member Volume", assemblyElements.CalculateElementsVolume());

                            transaction.Commit();

                            try
                            {
                                transaction.Start();
                                // Grid annotations are placed against the original truss element,
                                // using the default manager's views config.
                                new GridAnnotationPlacer().PlaceGridAnnotations(new FramingHost(element), assemblyViews, manager.AssemblyViewsConfig);
                            }
                            catch { }
                            finally { transaction.Commit(); }

                            //Dimensions
                            try
                            {
                                transaction.Start();

                                // Only structural connection family instances are passed as the
                                // items to dimension and tag; the full element list goes alongside
                                // them.
                                var instances = assemblyElements.Where((x) => x.IsElementOfCategory(BuiltInCategory.OST_StructConnections) && x is FamilyInstance).Cast<FamilyInstance>().ToList();

                                // The open transaction is passed in, and the finally block commits
                                // it afterwards.
                                ViewDimensionsUpdater.CreateViewDimensionsAndTagging(instances, assemblyElements, manager, dimensionsAvailableParameterFilterRepo,
                                assemblyViews, doc, null, uiApp, new TelvaVia.Revit.SmartTags.SmartTagsConfigManager(), transaction);
                            }
                            catch
                            {
                            }
                            finally { transaction.Commit(); }


                            try
                            {
                                transaction.Start();

                                //Configurations
                                void updateConfigurations()
                                {
                                    // The lambda lets the manager's views config choose which
                                    // views are copied to a new sheet.
                                    TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.UpdateAssembly.ApplySheetTemplateSmartAssemblies(assembly, assemblyViews, manager,
                                        (x, y) => manager.AssemblyViewsConfig.GetAllViewsToCopyToNewSheet(x, y), false, false);
                                }

                                updateConfigurations();
                            }
                            catch { }
                            finally { transaction.Commit(); }
                        }
                    }
                }
            }
            catch { }

            finally
            {
                // This check is needed because the progress window is only shown once at least one
                // element was found.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                // Shows one report for everything logged during the command, including after a
                // cancel or an exception.
                AssemblyErrorLoger.ShowReportIfHasAnyItems();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Returns Cancelled only when the user stops the progress window. Otherwise it returns
        /// Succeeded, even if individual assemblies failed inside the empty catch blocks.
        /// </summary>
        public static Result UpdateAssembly(UIApplication uiApp)
        {
            AssemblyInfo assemblyInfo = default;
            try
            {
                var assemblies = TrussAssemblySelectionmanager.GetSelectedOrPrompt(uiApp.ActiveUIDocument);
                if (assemblies != null && assemblies.Count > 0)
                {
                    Progress.Show("Update Assembly", true);
                    Progress.ShowCancelButton();
                    int progressIndex = 0;
                    var dimensionsAvailableParameterFilterRepo = SmartDimensionsAvailableParametersProvider.Create(uiApp.ActiveUIDocument.Document);
                    foreach (var assembly in assemblies)
                    {
                        // progressIndex is incremented before formatting, so with three assemblies
                        // the status reads 1 of 3, then 2 of 3, then 3 of 3.
                        Progress.SetStatus(string.Format("Updating {0} of {1} assemblies.", ++progressIndex, assemblies.Count));
                        Element element = null;
                        XYZ orientation = VectorUtils.CalculateFacingOrientation(element);
                        assembly.SetAssemblyTransform(orientation, element, false);


                        // The updater takes this callback, but it does nothing extra to the
                        // transform.
                        void additionalTransformOperations(AssemblyViewConfig x, List<Element> y, List<View> z, Transform w)
                        {
                        }

                        CoreStatic.UiAppStatic = uiApp;

                        // No manager is passed here; each assembly's configuration is read
                        // afterwards.
                        AssmeblyUpdater.Update(assembly, null, dimensionsAvailableParameterFilterRepo, additionalTransformOperations, "Framing Member Mass", "Framing Member Mass", false);

                        var assemblyViews = CollectorUtils.GetAllAssemblyViews(assembly);

                        // Receives the assembly's configuration by ref from GetConfiguration, and
                        // the grid step reads its AssemblyViewsConfig.
                        DefaultWorkShopmanager manager = null;

                        try
                        {
                            var assemblyElements = AssemblyUtils.GetAllAssemblyElements(assembly);

                            // Despite its name, this holds the assembly's structural connection
                            // family instances, which are passed as the items to dimension and
                            // tag.
                            var dimensions = assemblyElements.Where((x) => x.IsElementOfCategory(BuiltInCategory.OST_StructConnections) && x is FamilyInstance).Cast<FamilyInstance>().ToList();
                            
                            AssmeblyUpdater.GetConfiguration(assembly, out assemblyInfo, ref manager);

                            //Update volume
                            assembly.SetParameterValue("Framing Member Volume", AssemblyUtils.GetAllAssemblyElements(assembly).CalculateElementsVolume());

                            // Grid annotations use the assembly's main element as host, because an
                            // update starts from the assembly rather than a picked element.
                            new GridAnnotationPlacer().PlaceGridAnnotations(new FramingHost(AssemblyUtils.GetMainElementOfAssembly(assembly)), assemblyViews, manager.AssemblyViewsConfig);
                            // Unlike creation, no transaction is passed and the final flag is
                            // true.
                            ViewDimensionsUpdater.CreateViewDimensionsAndTagging(dimensions, assemblyElements, manager, dimensionsAvailableParameterFilterRepo,
                                assemblyViews, uiApp.ActiveUIDocument.Document, null, uiApp, new TelvaVia.Revit.SmartTags.SmartTagsConfigManager(), null, true);
                        }
                        catch
                        { }

                        // Checked after each assembly finishes, so a cancel takes effect between
                        // assemblies and the finally block still runs.
                        if (Progress.IsShown && Progress.WasTerminatedByUser)
                        {
                            return Result.Cancelled;
                        }
                    }
                }
            }
            catch {}

            finally
            {
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                AssemblyErrorLoger.ShowReportIfHasAnyItems();
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Builds the empty-Mark dialog and returns the id of the chosen button.
        /// </summary>
        public static string PromptToSelectAnswerCreateFrame(Element el, string formCaption, bool showSkipButton)
        {
            List<MessageBoxExButton> buttons = new List<MessageBoxExButton>();

            // The skip button appears only when showSkipButton is true; Cancel is always offered.
            if (showSkipButton)
                buttons.Add(new MessageBoxExButton("SkipAndContinue", "_Skip this Element and Continue to Create Assembly for Next Element"));

            buttons.Add(new MessageBoxExButton("Cancel", "_Cancel"));

            // Progress is hidden for the dialog and shown again once it closes.
            Progress.Hide();

            // Prompt the user.
            var res = MessageBoxEx.Show("\"Mark\" parameter is empty.\n\nElement - " + el.GetFamilyAndTypeName(false) + " , Id - " + el.Id.IntegerValue.ToString() + "\n\nHow do you want to procceed?\n", formCaption, buttons, MessageBoxExIcons.Warning);

            // A blank answer becomes "Skip", so callers can receive "Skip", "SkipAndContinue" or
            // "Cancel".
            if (string.IsNullOrWhiteSpace(res))
                res = "Skip";

            Progress.Show();

            return res;
        }
        /// <summary>
        /// Creator callback for a name that is already taken: true means skip this element and
        /// continue, false means cancel.
        /// </summary>
        public static bool PromptToSelectAnswerToContinueCreateAssemblyNameAlreadyExists(string name)
        {
            List<MessageBoxExButton> buttons = new List<MessageBoxExButton>();

            buttons.Add(new MessageBoxExButton("SkipAndContinue", "_Skip this Element and Continue"));
            buttons.Add(new MessageBoxExButton("Cancel", "_Cancel"));

            Progress.Hide();

            // Prompt the user.
            var res = MessageBoxEx.Show("Assembly name - \"" + name + "\" already exists, possibly because Elements in project have duplicate Mark values.\n\nHow do you want to procceed?\n", "Question", buttons, MessageBoxExIcons.Question);

            // A blank answer becomes "Skip", which reaches the default case and so also returns
            // true.
            if (string.IsNullOrWhiteSpace(res))
                res = "Skip";

            Progress.Show();

            switch (res)
            {
                case "SkipAndContinue":
                    return true;
                case "Cancel":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Delegates to AssemblyDissassembler with the caller's transaction and returns its result.
        /// </summary>
        public static Result Disassemble(UIDocument uiDoc, Transaction tr)
        {
            return new AssemblyDissassembler(uiDoc, tr).PrompToDisassembleAnyAssembly();
        }
    }
}
