using System;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies;

namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the workshop drawing configuration window modally on the default configuration; its
        /// smart tags button runs showSmartTags, its dimensioning button shows the configurations tree
        /// that GetDimensioningViewModel gives. Returns the window's dialog result.
        /// </summary>
        public static bool? ShowShopDrawingsForm(Document document, Action showSmartTags)
        {
            var window = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
            AssemblyViewConfigVisibility visibility = AssemblyViewConfigVisibility.GetSmartAssembliesSettings();
            visibility.ShowDimensionigWindow = (modeless, activeConfiguration) =>
                FramingAssemblyDimensionConfigurationsShower.Show(FramingAssemblyDimensionConfigurationsShower.GetDimensioningViewModel?.Invoke(), modeless, activeConfiguration);
            window.Init(visibility, document, "");
            window.ConfigManager.SetShowSTagsAction(showSmartTags);
            return window.ShowDialog();
        }
    }
}
