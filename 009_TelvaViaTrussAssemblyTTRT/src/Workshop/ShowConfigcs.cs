/*
 * Prepares the smart dimensioning setup, then opens either the shop drawing configuration window
 * or the smart dimensions settings. Both entry points first call InitSmartDimensions. It sets the
 * diagonal measurement filter, points the configuration paths at one personal folder, and
 * registers factories so both dialogs share a single items provider. Each call replaces what the
 * previous call registered.
 */
using Ac.ProgressBar;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingDimensioning.Common.Factories;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.SmartTags;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;

namespace TelvaVia.Truss.AssemblyTT.RT.Workshop
{
    public static class ShowConfigcs
    {
        /// <summary>
        /// Shows forms that allow you to configure assemblies/dimensions/tags/annotations/etc
        /// </summary>
        public static Result ShowWorkshopDrawingConfigW(UIApplication uiApp, string libraryPath)
        {
            // Exceptions from setup or the form are swallowed, and Succeeded is returned either
            // way.
            try
            {
                InitSmartDimensions(uiApp);

                // The callback opens the smart tags configuration from inside the shop drawings
                // form.
                TelvaVia.Revit.FramingExtensions4D.Forms.MainWindow.ShowShopDrawingsForm(uiApp.ActiveUIDocument.Document, () => SmartTagsConfigManager.ShowStags(uiApp));
            }
            catch { }
            return Result.Succeeded;
        }

        public static void OpenSmartDimensionsSettings(UIApplication uiApp)
        {
            InitSmartDimensions(uiApp);

            new OpenAsyncView(false, null, null)
                .Start(uiApp);
        }

        private static void InitSmartDimensions(UIApplication uiApp)
        {
            // Diagonal elements are measured only when they carry no opening data.
            DiagonalElementMeasurementStrategy.AllowDiagonalElementsFilter = (e) => !StudInfo.StudInfoHasOpeningData(e);
            var configDir = SmartDimensionConfigurationRepository.GetPathToFrameDimensioningNewConfigurationsMainFolder();
            var itemsProvider = new ItemsProvider(uiApp, configDir, configDir, true);

            var pathProvider = itemsProvider.ConfigurationPathsProvider.Provide();
            // When a paths provider exists, every other path option is switched off, the personal
            // path is set to the same folder, and the result is saved.
            if (pathProvider != null)
            {
                pathProvider.SetAllPathToFalse();
                pathProvider.Personal = true;
                pathProvider.PersonalPath = configDir;
                pathProvider.Persist();
            }

            // A factory rather than an instance, so each request builds a fresh view model over
            // the shared provider.
            Func<IValueProvider<TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels.MainTreeViewModel>> getDimensioningViewModel = () => new MainTreeViewModelProvider(itemsProvider, null, null, true);

            FramingAssemblyDimensionConfigurationsShower.GetDimensioningViewModel = getDimensioningViewModel;
            // The Smart Dimensions panel works on the same items provider.
            ItemsProviderFactory.ExternalItemsProviderFactory = app => itemsProvider;
        }
    }
}
