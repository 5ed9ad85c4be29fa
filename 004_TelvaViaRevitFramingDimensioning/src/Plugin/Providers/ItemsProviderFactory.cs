using System;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>
    /// Makes the ItemsProvider of a tool: the one a host tool set in ExternalItemsProviderFactory, or
    /// else one on the active view that shows messages in task dialogs.
    /// </summary>
    public static class ItemsProviderFactory
    {
        public static Func<UIApplication, ItemsProvider> ExternalItemsProviderFactory { get; set; }

        public static ItemsProvider Create(UIApplication uiApp)
        {
            if (ExternalItemsProviderFactory != null)
            {
                return ExternalItemsProviderFactory(uiApp);
            }
            return new ItemsProvider(new ActiveViewProvider(uiApp), new TaskDialogMessenger());
        }
    }
}
