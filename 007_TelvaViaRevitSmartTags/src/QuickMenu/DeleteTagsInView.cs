/*
 * Deletes the smart tags recorded for the active view, refusing 3D views with an error message.
 */
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using Tallenex.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartTags.QuickMenu
{
    class DeleteTagsInView : ICommandStart
    {
        public Result Start(UIApplication uiApp)
        {
            var itemsProvider = ItemsProviderFactory.Create(uiApp);
            if (itemsProvider.ViewProvider.Provide().ViewType == ViewType.ThreeD)
            {
                itemsProvider.Messenger.ShowError(Localization.GetString("messageCannotTagIn3dViews"), Localization.GetString("captionTaggingFailed"));
                return Result.Failed;
            }
            var viewTags = ViewTags.GetViewTags(uiApp.ActiveUIDocument.ActiveView, "SmartViewTags");
            Transaction t = null;
            // A transaction is opened only when the document is not already modifiable, so the
            // command can also run inside a caller's open transaction; t?.Commit then commits only
            // a transaction it opened itself.
            if (!uiApp.ActiveUIDocument.Document.IsModifiable)
            {
                t = new Transaction(uiApp.ActiveUIDocument.Document, "main");
                t.Start();
            }
            // Tags whose elements are missing are removed first, then the remaining recorded tags.
            viewTags.DeleteMissingTags(uiApp.ActiveUIDocument.Document);
            viewTags.DeleteTags(uiApp.ActiveUIDocument.Document);
            t?.Commit();
            return Result.Succeeded;
        }
    }
}
