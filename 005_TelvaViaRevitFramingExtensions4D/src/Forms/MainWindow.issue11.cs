using System;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies;

namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the workshop drawing configuration window modally on the default configuration; its
        /// smart tags button runs showSmartTags. Returns the window's dialog result.
        /// </summary>
        public static bool? ShowShopDrawingsForm(Document document, Action showSmartTags)
        {
            var window = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
            window.Init(AssemblyViewConfigVisibility.GetSmartAssembliesSettings(), document, "");
            window.ConfigManager.SetShowSTagsAction(showSmartTags);
            return window.ShowDialog();
        }
    }
}
