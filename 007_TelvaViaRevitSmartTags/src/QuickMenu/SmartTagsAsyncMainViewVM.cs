/*
 * Supplies the quick-menu task actions for smart tags: open configurations, tag elements in the
 * active view, update tags in the view, and delete tags in the view. Tagging first creates the
 * shared parameters in its own committed transaction. It then adds tags for the active view inside
 * a second transaction. Updating is tagging with a delete of the view's existing smart tags passed
 * as the step to run before tag creation. A static flag records whether a view model is currently
 * live.
 */
using TelvaVia.Revit.FramingDimensioning.Common.Executors;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using Tallenex.Mui;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.WPFStyles.Controls;

namespace TelvaVia.Revit.SmartTags.QuickMenu
{
    public class SmartTagsAsyncMainViewVM : IAsyncViewMainVM, System.IDisposable
    {
        public string Title { get; set; }
        /// <summary>
        /// Static, so it is shared by all instances: true until a view model is constructed, and
        /// set back to true by Dispose.
        /// </summary>
        private static bool _disposed = true;

        public static bool Disposed
        {
            get { return _disposed; }
        }

        private BitmapImage _icon;
        private UIApplication _uiApp;

        public void Dispose()
        {
            _disposed = true;
        }


        public SmartTagsAsyncMainViewVM(BitmapImage icon, bool showConfigurationsFileLocationSettingsMenu, UIApplication uiApp)
        {
            _icon = icon;
            _uiApp = uiApp;
            Title = Localization.GetString("smartTags");
            _disposed = false;
        }


        /// <summary>
        /// Yields the four actions lazily; a single DeleteTagsInView instance serves the delete
        /// action each time it runs.
        /// </summary>
        IEnumerable<TaskAction> IAsyncViewMainVM.CreateTaskActions()
        {
            var deleteTagsInView = new DeleteTagsInView();
            yield return
                 new TaskAction(a => SmartTagsConfigManager.ShowStags(a), Localization.GetString("openConfigurations"), "1", new CustomTooltip(Localization.GetString("openConfigurations"), Localization.GetString("openConfigurationsTooltip")));
            yield return
                new TaskAction(a => TagElementsInView(a), Localization.GetString("tagElementsInView", "tag Elements in View"), "2", new CustomTooltip(Localization.GetString("tagElementsInView"), Localization.GetString("tagElementsInViewTooltip")));
            yield return
                new TaskAction(a => UpdateTagElementsInView(a), Localization.GetString("updateTagsInView", "Change/Update Tags in View"), "2", new CustomTooltip(Localization.GetString("updateTagsInView"), Localization.GetString("updateTagsInViewTooltip")));
            yield return
              new TaskAction(a => deleteTagsInView.Start(a), Localization.GetString("deleteTagsInView", "Delete Tags in View"), "2", new CustomTooltip(Localization.GetString("deleteTagsInView"), Localization.GetString("deleteTagsInViewTooltip")));
        }

        /// <summary>
        /// 3D views are rejected before any transaction is opened, so nothing is written to the
        /// document in that case.
        /// </summary>
        private void TagElementsInViewAndDelete(UIApplication uiApp, System.Action doBeforeTagsCreation = null)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            if (itemsProvider.ViewProvider.Provide().ViewType == ViewType.ThreeD)
            {
                itemsProvider.Messenger.ShowError(Localization.GetString("messageCannotTagIn3dViews"), Localization.GetString("captionTaggingFailed"));
                return;
            }

            using (var t = new Transaction(uiApp.ActiveUIDocument.Document, "main"))
            {
                t.Start();
                // The optional callback is passed on to AddSTags together with the open
                // transaction.
                SmartTagsConfigManager.AddSTags(new List<View>() { uiApp.ActiveUIDocument.ActiveView }, null, t, uiApp.ActiveUIDocument.Document, doBeforeTagsCreation);
                t.Commit();
            }
        }

        private void TagElementsInView(UIApplication uiApp)
        {
            // Shared parameters are created and committed in a separate transaction before tagging
            // starts.
            using (var t = new Transaction(uiApp.ActiveUIDocument.Document, "mainSharedParams"))
            {
                t.Start();
                SmartTagsSharedParameters.Create(uiApp.ActiveUIDocument.Document);
                t.Commit();
            }
            TagElementsInViewAndDelete(uiApp);
        }

        private void UpdateTagElementsInView(UIApplication uiApp)
        {
            // If AddSTags invokes this callback while its transaction is open, the document is
            // modifiable, so DeleteTagsInView uses that transaction rather than opening its own.
            TagElementsInViewAndDelete(uiApp, () => new DeleteTagsInView().Start(uiApp));
        }
    }
}
