using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>Gives the active view of the application's active document, read on each call.</summary>
    public class ActiveViewProvider : IValueProvider<View>
    {
        private readonly UIApplication _uiApp;

        public ActiveViewProvider(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public View Provide()
        {
            return _uiApp.ActiveUIDocument.ActiveView;
        }
    }
}
