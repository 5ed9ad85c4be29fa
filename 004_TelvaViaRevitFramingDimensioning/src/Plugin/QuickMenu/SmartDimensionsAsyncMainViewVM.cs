using System.Collections.Generic;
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
            FramingAssemblyDimensionConfigurationsShower.Show(new MainTreeViewModelProvider(ItemsProviderFactory.Create(uiApp), null, null, true), false, "");
        }

        /// <summary>
        /// Dimensions the elements of the active view as the smart dimensions do in assembly views,
        /// in a transaction of its own.
        /// </summary>
        private void DimensionElementsInView(UIApplication uiApp)
        {
            View view = ItemsProviderFactory.Create(uiApp).ViewProvider.Provide();
            using (var t = new Transaction(view.Document, Title))
            {
                t.Start();
                IList<DimensionAndTag> tags = null;
                DimensionPersister persister = null;
                new SmartAssemblySmartDimensionsManager<View>(uiApp.ActiveUIDocument, new SmartDimensionSettings { UseSmartDimensionCofiguration = true }, null)
                    .CreateDimensions(view, ref tags, ref persister, null);
                t.Commit();
            }
        }
    }
}
