using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Tallenex.Mui;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.Common.Executors;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.WPFStyles.Controls;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.QuickMenu
{
    /// <summary>
    /// The Smart Dimensions panel: its dimensioning configurations, and the dimensioning of the
    /// active view's elements by the smart dimensions rules (kept on them, or of the configuration in use).
    /// </summary>
    public class SmartDimensionsAsyncMainViewVM : IAsyncViewMainVM
    {
        public string Title { get; set; }

        public SmartDimensionsAsyncMainViewVM(bool showConfigurationsFileLocationSettingsMenu, UIApplication uiApp)
        {
            Title = Localization.GetString("smartDimensions", "Smart Dimensions");
        }

        IEnumerable<TaskAction> IAsyncViewMainVM.CreateTaskActions()
        {
            yield return
                new TaskAction(a => OpenConfigurations(a), Localization.GetString("openConfigurations", "Open Configurations"), "1", new CustomTooltip(Localization.GetString("openConfigurations", "Open Configurations"), Localization.GetString("openConfigurationsTooltip", "")));
            yield return
                new TaskAction(a => DimensionElementsInView(a), Localization.GetString("dimensionElementsInView", "Dimension Elements in View"), "2", new CustomTooltip(Localization.GetString("dimensionElementsInView", "Dimension Elements in View"), Localization.GetString("dimensionElementsInViewTooltip", "Dimensions the elements of the active view by their smart dimensions rules")));
        }

        private static void OpenConfigurations(UIApplication uiApp)
        {
            ItemsProvider itemsProvider = ItemsProviderFactory.Create(uiApp);
            FramingAssemblyDimensionConfigurationsShower.Show(new MainTreeViewModelProvider(itemsProvider, SmartDimensionConfigurationRepository.ConfigurationInUse(itemsProvider.ConfigurationsPath), null, true), false, "");
        }

        /// <summary>
        /// Dimensions the elements of the active view as the smart dimensions do in assembly views, by
        /// the configurations of the tool's folder, in a transaction of its own that first deletes the
        /// dimensions recorded for the view.
        /// </summary>
        private void DimensionElementsInView(UIApplication uiApp)
        {
            ItemsProvider itemsProvider = ItemsProviderFactory.Create(uiApp);
            View view = itemsProvider.ViewProvider.Provide();
            using (var t = new Transaction(view.Document, Title))
            {
                t.Start();
                IList<DimensionAndTag> tags = null;
                var persister = new DimensionPersister(view);
                view.Document.Delete(persister.GetDimensions().Select(d => d.Id).ToList());
                new SmartAssemblySmartDimensionsManager<View>(uiApp.ActiveUIDocument, new SmartDimensionSettings { UseSmartDimensionCofiguration = true }, null, itemsProvider.ConfigurationsPath)
                    .CreateDimensions(view, ref tags, ref persister, null);
                t.Commit();
            }
        }
    }
}
