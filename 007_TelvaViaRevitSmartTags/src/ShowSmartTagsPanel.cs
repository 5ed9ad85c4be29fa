using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.SmartTags.QuickMenu;

namespace TelvaVia.Revit.SmartTags
{
    /// <summary>Opens the smart tags panel: its configurations and the tagging of the active view.</summary>
    public class ShowSmartTagsPanel : ICommandStart
    {
        private readonly BitmapImage _icon;

        public ShowSmartTagsPanel(BitmapImage icon)
        {
            _icon = icon;
        }

        public Result Start(UIApplication uiApp)
        {
            return new OpenAsyncView(false, _icon, new SmartTagsAsyncMainViewVM(_icon, false, uiApp)).Start(uiApp);
        }
    }
}
